using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace KaltgasTool {
    partial class FrmSettings {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSettings));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tabGeneric = new System.Windows.Forms.TabPage();
            this.txtChamberSwitchingHysteresis = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmboTempUnit = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmboTimeUnit = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmboSerialPort = new System.Windows.Forms.ComboBox();
            this.txtDataLoggerInterval = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabSettings.SuspendLayout();
            this.tabGeneric.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tabGeneric);
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedIndex = 0;
            // 
            // tabGeneric
            // 
            this.tabGeneric.Controls.Add(this.txtChamberSwitchingHysteresis);
            this.tabGeneric.Controls.Add(this.label5);
            this.tabGeneric.Controls.Add(this.label2);
            this.tabGeneric.Controls.Add(this.cmboTempUnit);
            this.tabGeneric.Controls.Add(this.label3);
            this.tabGeneric.Controls.Add(this.cmboTimeUnit);
            this.tabGeneric.Controls.Add(this.label1);
            this.tabGeneric.Controls.Add(this.cmboSerialPort);
            this.tabGeneric.Controls.Add(this.txtDataLoggerInterval);
            this.tabGeneric.Controls.Add(this.label4);
            resources.ApplyResources(this.tabGeneric, "tabGeneric");
            this.tabGeneric.Name = "tabGeneric";
            this.tabGeneric.UseVisualStyleBackColor = true;
            // 
            // txtChamberSwitchingHysteresis
            // 
            resources.ApplyResources(this.txtChamberSwitchingHysteresis, "txtChamberSwitchingHysteresis");
            this.txtChamberSwitchingHysteresis.Name = "txtChamberSwitchingHysteresis";
            this.txtChamberSwitchingHysteresis.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtChamberSwitchingHysteresisKeyUp);
            this.txtChamberSwitchingHysteresis.Validating += new System.ComponentModel.CancelEventHandler(this.txtChamberSwitchingHysteresisValidating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmboTempUnit
            // 
            this.cmboTempUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmboTempUnit, "cmboTempUnit");
            this.cmboTempUnit.FormattingEnabled = true;
            this.cmboTempUnit.Items.AddRange(new object[] {
            resources.GetString("cmboTempUnit.Items"),
            resources.GetString("cmboTempUnit.Items1"),
            resources.GetString("cmboTempUnit.Items2")});
            this.cmboTempUnit.Name = "cmboTempUnit";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmboTimeUnit
            // 
            this.cmboTimeUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmboTimeUnit, "cmboTimeUnit");
            this.cmboTimeUnit.FormattingEnabled = true;
            this.cmboTimeUnit.Items.AddRange(new object[] {
            resources.GetString("cmboTimeUnit.Items"),
            resources.GetString("cmboTimeUnit.Items1"),
            resources.GetString("cmboTimeUnit.Items2")});
            this.cmboTimeUnit.Name = "cmboTimeUnit";
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmboSerialPort
            // 
            this.cmboSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSerialPort.FormattingEnabled = true;
            resources.ApplyResources(this.cmboSerialPort, "cmboSerialPort");
            this.cmboSerialPort.Name = "cmboSerialPort";
            this.cmboSerialPort.Sorted = true;
            // 
            // txtDataLoggerInterval
            // 
            resources.ApplyResources(this.txtDataLoggerInterval, "txtDataLoggerInterval");
            this.txtDataLoggerInterval.Name = "txtDataLoggerInterval";
            this.txtDataLoggerInterval.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtDataLoggerIntervalKeyUp);
            this.txtDataLoggerInterval.Validating += new System.ComponentModel.CancelEventHandler(this.txtDataLoggerIntervalValidating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FrmSettings
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabSettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettings";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FrmSettingsLoad);
            this.tabSettings.ResumeLayout(false);
            this.tabGeneric.ResumeLayout(false);
            this.tabGeneric.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabSettings;
        private System.Windows.Forms.TabPage tabGeneric;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDataLoggerInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmboSerialPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmboTempUnit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmboTimeUnit;
        private System.Windows.Forms.TextBox txtChamberSwitchingHysteresis;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
