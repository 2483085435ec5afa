namespace KaltgasTool
{
    partial class FrmDeviceParameters
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDeviceParameters));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnReadParameters = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxDisableChamber = new System.Windows.Forms.CheckBox();
            this.sph2 = new System.Windows.Forms.Label();
            this.cmboOut2 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmboOut1 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.spl = new System.Windows.Forms.TextBox();
            this.sph = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmboSens1 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmboLinearization1 = new System.Windows.Forms.ComboBox();
            this.offset1 = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmboSens2 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.offset2 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmboLinearization2 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cmboDecP = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmboUnit = new System.Windows.Forms.ComboBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.cmboDISL = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmboDISU = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnStdParams = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnAutotuneHeater = new System.Windows.Forms.Button();
            this.btnAutotuneChamber = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnReadParameters
            // 
            resources.ApplyResources(this.btnReadParameters, "btnReadParameters");
            this.btnReadParameters.Name = "btnReadParameters";
            this.btnReadParameters.UseVisualStyleBackColor = true;
            this.btnReadParameters.Click += new System.EventHandler(this.BtnReadParametersClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxDisableChamber);
            this.groupBox1.Controls.Add(this.sph2);
            this.groupBox1.Controls.Add(this.cmboOut2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.cmboOut1);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.spl);
            this.groupBox1.Controls.Add(this.sph);
            this.groupBox1.Controls.Add(this.Label2);
            this.groupBox1.Controls.Add(this.Label3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxDisableChamber
            // 
            resources.ApplyResources(this.checkBoxDisableChamber, "checkBoxDisableChamber");
            this.checkBoxDisableChamber.Name = "checkBoxDisableChamber";
            this.checkBoxDisableChamber.UseVisualStyleBackColor = true;
            this.checkBoxDisableChamber.CheckedChanged += new System.EventHandler(this.checkBoxDisableChamber_CheckedChanged_1);
            // 
            // sph2
            // 
            resources.ApplyResources(this.sph2, "sph2");
            this.sph2.Name = "sph2";
            // 
            // cmboOut2
            // 
            this.cmboOut2.BackColor = System.Drawing.SystemColors.Window;
            this.cmboOut2.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboOut2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmboOut2, "cmboOut2");
            this.cmboOut2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmboOut2.Name = "cmboOut2";
            this.cmboOut2.SelectedIndexChanged += new System.EventHandler(this.CmboOut2SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.SystemColors.Control;
            this.label12.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Name = "label12";
            // 
            // cmboOut1
            // 
            this.cmboOut1.BackColor = System.Drawing.SystemColors.Window;
            this.cmboOut1.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboOut1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmboOut1, "cmboOut1");
            this.cmboOut1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmboOut1.Name = "cmboOut1";
            this.cmboOut1.SelectedIndexChanged += new System.EventHandler(this.CmboOut1SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            this.label13.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Name = "label13";
            // 
            // spl
            // 
            this.spl.AcceptsReturn = true;
            this.spl.BackColor = System.Drawing.SystemColors.Window;
            this.spl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.spl.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.spl, "spl");
            this.spl.Name = "spl";
            this.spl.TabStop = false;
            this.spl.Validating += new System.ComponentModel.CancelEventHandler(this.SplValidating);
            this.spl.Validated += new System.EventHandler(this.SplValidated);
            // 
            // sph
            // 
            this.sph.AcceptsReturn = true;
            this.sph.BackColor = System.Drawing.SystemColors.Window;
            this.sph.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.sph.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.sph, "sph");
            this.sph.Name = "sph";
            this.sph.TabStop = false;
            this.sph.Validating += new System.ComponentModel.CancelEventHandler(this.SphValidating);
            this.sph.Validated += new System.EventHandler(this.SphValidated);
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmboSens1);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.cmboLinearization1);
            this.groupBox2.Controls.Add(this.offset1);
            this.groupBox2.Controls.Add(this.Label1);
            this.groupBox2.Controls.Add(this.Label4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cmboSens1
            // 
            this.cmboSens1.BackColor = System.Drawing.SystemColors.Window;
            this.cmboSens1.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboSens1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSens1.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboSens1, "cmboSens1");
            this.cmboSens1.Name = "cmboSens1";
            this.cmboSens1.SelectedIndexChanged += new System.EventHandler(this.CmboSens1SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.SystemColors.Control;
            this.label10.Cursor = System.Windows.Forms.Cursors.Default;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cmboLinearization1
            // 
            this.cmboLinearization1.BackColor = System.Drawing.SystemColors.Window;
            this.cmboLinearization1.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboLinearization1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboLinearization1.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboLinearization1, "cmboLinearization1");
            this.cmboLinearization1.Name = "cmboLinearization1";
            this.cmboLinearization1.SelectedIndexChanged += new System.EventHandler(this.CmboLinearization1SelectedIndexChanged);
            // 
            // offset1
            // 
            this.offset1.AcceptsReturn = true;
            this.offset1.BackColor = System.Drawing.SystemColors.Window;
            this.offset1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.offset1.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.offset1, "offset1");
            this.offset1.Name = "offset1";
            this.offset1.TabStop = false;
            this.offset1.Validating += new System.ComponentModel.CancelEventHandler(this.Offset1Validating);
            this.offset1.Validated += new System.EventHandler(this.Offset1Validated);
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // Label4
            // 
            this.Label4.BackColor = System.Drawing.SystemColors.Control;
            this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label4.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmboSens2);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.offset2);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.cmboLinearization2);
            this.groupBox3.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cmboSens2
            // 
            this.cmboSens2.BackColor = System.Drawing.SystemColors.Window;
            this.cmboSens2.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboSens2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSens2.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboSens2, "cmboSens2");
            this.cmboSens2.Name = "cmboSens2";
            this.cmboSens2.SelectedIndexChanged += new System.EventHandler(this.CmboSens2SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            this.label11.Cursor = System.Windows.Forms.Cursors.Default;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // offset2
            // 
            this.offset2.AcceptsReturn = true;
            this.offset2.BackColor = System.Drawing.SystemColors.Window;
            this.offset2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.offset2.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.offset2, "offset2");
            this.offset2.Name = "offset2";
            this.offset2.TabStop = false;
            this.offset2.Validating += new System.ComponentModel.CancelEventHandler(this.Offset2Validating);
            this.offset2.Validated += new System.EventHandler(this.Offset2Validated);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.SystemColors.Control;
            this.label9.Cursor = System.Windows.Forms.Cursors.Default;
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cmboLinearization2
            // 
            this.cmboLinearization2.BackColor = System.Drawing.SystemColors.Window;
            this.cmboLinearization2.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboLinearization2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboLinearization2.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboLinearization2, "cmboLinearization2");
            this.cmboLinearization2.Name = "cmboLinearization2";
            this.cmboLinearization2.SelectedIndexChanged += new System.EventHandler(this.CmboLinearization2SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cmboDecP);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.cmboUnit);
            this.groupBox4.Controls.Add(this.Label5);
            this.groupBox4.Controls.Add(this.cmboDISL);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.cmboDISU);
            this.groupBox4.Controls.Add(this.label8);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // cmboDecP
            // 
            this.cmboDecP.BackColor = System.Drawing.SystemColors.Window;
            this.cmboDecP.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboDecP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboDecP.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboDecP, "cmboDecP");
            this.cmboDecP.Name = "cmboDecP";
            this.cmboDecP.SelectedIndexChanged += new System.EventHandler(this.CmboDecPSelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.SystemColors.Control;
            this.label14.Cursor = System.Windows.Forms.Cursors.Default;
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // cmboUnit
            // 
            this.cmboUnit.BackColor = System.Drawing.SystemColors.Window;
            this.cmboUnit.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboUnit, "cmboUnit");
            this.cmboUnit.Name = "cmboUnit";
            this.cmboUnit.SelectedIndexChanged += new System.EventHandler(this.CmboUnitSelectedIndexChanged);
            // 
            // Label5
            // 
            this.Label5.BackColor = System.Drawing.SystemColors.Control;
            this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label5.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.Label5, "Label5");
            this.Label5.Name = "Label5";
            // 
            // cmboDISL
            // 
            this.cmboDISL.BackColor = System.Drawing.SystemColors.Window;
            this.cmboDISL.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboDISL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboDISL.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboDISL, "cmboDISL");
            this.cmboDISL.Name = "cmboDISL";
            this.cmboDISL.SelectedIndexChanged += new System.EventHandler(this.CmboDislSelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.Control;
            this.label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cmboDISU
            // 
            this.cmboDISU.BackColor = System.Drawing.SystemColors.Window;
            this.cmboDISU.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmboDISU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboDISU.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.cmboDISU, "cmboDISU");
            this.cmboDISU.Name = "cmboDISU";
            this.cmboDISU.SelectedIndexChanged += new System.EventHandler(this.CmboDisuSelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnStdParams
            // 
            resources.ApplyResources(this.btnStdParams, "btnStdParams");
            this.btnStdParams.Name = "btnStdParams";
            this.btnStdParams.UseVisualStyleBackColor = true;
            this.btnStdParams.Click += new System.EventHandler(this.BtnStdParamsClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // btnAutotuneHeater
            // 
            resources.ApplyResources(this.btnAutotuneHeater, "btnAutotuneHeater");
            this.btnAutotuneHeater.Name = "btnAutotuneHeater";
            this.btnAutotuneHeater.UseVisualStyleBackColor = true;
            this.btnAutotuneHeater.Click += new System.EventHandler(this.BtnAutotuneHeaterClick);
            // 
            // btnAutotuneChamber
            // 
            resources.ApplyResources(this.btnAutotuneChamber, "btnAutotuneChamber");
            this.btnAutotuneChamber.Name = "btnAutotuneChamber";
            this.btnAutotuneChamber.UseVisualStyleBackColor = true;
            this.btnAutotuneChamber.Click += new System.EventHandler(this.BtnAutotuneChamberClick);
            // 
            // FrmDeviceParameters
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnAutotuneChamber);
            this.Controls.Add(this.btnAutotuneHeater);
            this.Controls.Add(this.btnStdParams);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnReadParameters);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDeviceParameters";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FrmDeviceParametersLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnReadParameters;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.TextBox spl;
        public System.Windows.Forms.TextBox sph;
        public System.Windows.Forms.Label Label2;
        public System.Windows.Forms.Label Label3;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.ComboBox cmboSens1;
        public System.Windows.Forms.Label label10;
        public System.Windows.Forms.ComboBox cmboLinearization1;
        public System.Windows.Forms.TextBox offset1;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.Label Label4;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.ComboBox cmboSens2;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.TextBox offset2;
        public System.Windows.Forms.Label label9;
        public System.Windows.Forms.ComboBox cmboLinearization2;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox cmboOut2;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.ComboBox cmboOut1;
        public System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.ComboBox cmboDecP;
        public System.Windows.Forms.Label label14;
        public System.Windows.Forms.ComboBox cmboUnit;
        public System.Windows.Forms.Label Label5;
        public System.Windows.Forms.ComboBox cmboDISL;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.ComboBox cmboDISU;
        public System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnStdParams;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label sph2;
        private System.Windows.Forms.Button btnAutotuneHeater;
        private System.Windows.Forms.Button btnAutotuneChamber;
        private System.Windows.Forms.CheckBox checkBoxDisableChamber;
    }
}
