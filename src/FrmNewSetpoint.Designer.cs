using System.Windows.Forms;
using CtrlLib;

namespace KaltgasTool {
    partial class FrmNewSetpoint {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewSetpoint));
            btnOK = new Button();
            btnCancel = new Button();
            lblPrompt = new Label();
            tempValue = new NumEdit();
            fromToTemp = new Label();
            SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(BtnOkClick);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnCancelClick);
            // 
            // lblPrompt
            // 
            resources.ApplyResources(lblPrompt, "lblPrompt");
            lblPrompt.Name = "lblPrompt";
            // 
            // tempValue
            // 
            tempValue.InputType = NumEdit.NumEditType.Decimal;
            resources.ApplyResources(tempValue, "tempValue");
            tempValue.Name = "tempValue";
            // 
            // fromToTemp
            // 
            resources.ApplyResources(fromToTemp, "fromToTemp");
            fromToTemp.Name = "fromToTemp";
            // 
            // FrmNewSetpoint
            // 
            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(fromToTemp);
            Controls.Add(tempValue);
            Controls.Add(lblPrompt);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmNewSetpoint";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private Button btnOK;
        private Button btnCancel;
        private Label lblPrompt;
        private NumEdit tempValue;
        private Label fromToTemp;
    }
}
