using System.ComponentModel;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    partial class LicensingDialog
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicensingDialog));
            lblLicenseKey = new Label();
            txtLicenseKey = new TextBox();
            lblLicenseCaption = new Label();
            lblLicense = new Label();
            lblLicenseState = new Label();
            lblTrialDaysCaption = new Label();
            lblTrialDays = new Label();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblLicenseKey
            // 
            resources.ApplyResources(lblLicenseKey, "lblLicenseKey");
            lblLicenseKey.Name = "lblLicenseKey";
            // 
            // txtLicenseKey
            // 
            resources.ApplyResources(txtLicenseKey, "txtLicenseKey");
            txtLicenseKey.Name = "txtLicenseKey";
            // 
            // lblLicenseCaption
            // 
            resources.ApplyResources(lblLicenseCaption, "lblLicenseCaption");
            lblLicenseCaption.Name = "lblLicenseCaption";
            // 
            // lblLicense
            // 
            resources.ApplyResources(lblLicense, "lblLicense");
            lblLicense.Name = "lblLicense";
            // 
            // lblLicenseState
            // 
            resources.ApplyResources(lblLicenseState, "lblLicenseState");
            lblLicenseState.Name = "lblLicenseState";
            // 
            // lblTrialDaysCaption
            // 
            resources.ApplyResources(lblTrialDaysCaption, "lblTrialDaysCaption");
            lblTrialDaysCaption.Name = "lblTrialDaysCaption";
            // 
            // lblTrialDays
            // 
            resources.ApplyResources(lblTrialDays, "lblTrialDays");
            lblTrialDays.Name = "lblTrialDays";
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // LicensingDialog
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = btnCancel;
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(lblTrialDays);
            Controls.Add(lblTrialDaysCaption);
            Controls.Add(lblLicenseState);
            Controls.Add(lblLicense);
            Controls.Add(lblLicenseCaption);
            Controls.Add(txtLicenseKey);
            Controls.Add(lblLicenseKey);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LicensingDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += LicensingDialog_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblLicenseKey;
        private TextBox txtLicenseKey;
        private Label lblLicenseCaption;
        private Label lblLicense;
        private Label lblLicenseState;
        private Label lblTrialDaysCaption;
        private Label lblTrialDays;
        private Button btnOk;
        private Button btnCancel;
    }
}
