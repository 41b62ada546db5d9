/*
 * Modal dialog that asks for a license upgrade code in a multi-line monospaced text box. OK and
 * Cancel close it through their DialogResult, and the caller reads UpgradeCode afterwards, which
 * returns the text as typed, line breaks included.
 */
using System;
using System.Windows.Forms;

namespace License
{
    /// <summary>
    /// Asks for the license upgrade code. The code is checked by LicenseInfo.LicenseUpgrade after
    /// the dialog closes with OK.
    /// </summary>
    public class LicenseUpgradeForm : Form
    {
        private Label lblInfo;
        private TextBox tbUpgradeCode;
        private Button btnOK;
        private Button btnCancel;

        public string UpgradeCode
        {
            get { return tbUpgradeCode.Text; }
        }

        public LicenseUpgradeForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.tbUpgradeCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Size = new System.Drawing.Size(460, 20);
            this.lblInfo.Text = "Please enter your License Upgrade Code:";
            this.tbUpgradeCode.Name = "tbUpgradeCode";
            this.tbUpgradeCode.Location = new System.Drawing.Point(12, 32);
            this.tbUpgradeCode.Size = new System.Drawing.Size(460, 110);
            this.tbUpgradeCode.Multiline = true;
            this.tbUpgradeCode.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.btnOK.Name = "btnOK";
            this.btnOK.Location = new System.Drawing.Point(316, 150);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(397, 150);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 185);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.tbUpgradeCode);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "License Upgrade";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
