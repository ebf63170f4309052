using System.ComponentModel;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    partial class SettingsDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsDialog));
            btnCancel = new Button();
            btnOk = new Button();
            checkStorePasswords = new CheckBox();
            checkNoPassword = new CheckBox();
            checkAutoLoadPasswords = new CheckBox();
            lblPassword = new Label();
            txtUserPassword = new TextBox();
            lblPasswortInfo = new Label();
            groupPasswordSecurity = new GroupBox();
            groupUserInterface = new GroupBox();
            textZipFileName = new TextBox();
            label1 = new Label();
            groupOptions = new GroupBox();
            groupPasswordSecurity.SuspendLayout();
            groupUserInterface.SuspendLayout();
            groupOptions.SuspendLayout();
            SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // checkStorePasswords
            // 
            resources.ApplyResources(checkStorePasswords, "checkStorePasswords");
            checkStorePasswords.Name = "checkStorePasswords";
            checkStorePasswords.UseVisualStyleBackColor = true;
            // 
            // checkNoPassword
            // 
            resources.ApplyResources(checkNoPassword, "checkNoPassword");
            checkNoPassword.Name = "checkNoPassword";
            checkNoPassword.UseVisualStyleBackColor = true;
            // 
            // checkAutoLoadPasswords
            // 
            resources.ApplyResources(checkAutoLoadPasswords, "checkAutoLoadPasswords");
            checkAutoLoadPasswords.Name = "checkAutoLoadPasswords";
            checkAutoLoadPasswords.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            resources.ApplyResources(lblPassword, "lblPassword");
            lblPassword.Name = "lblPassword";
            // 
            // txtUserPassword
            // 
            resources.ApplyResources(txtUserPassword, "txtUserPassword");
            txtUserPassword.HideSelection = false;
            txtUserPassword.Name = "txtUserPassword";
            // 
            // lblPasswortInfo
            // 
            resources.ApplyResources(lblPasswortInfo, "lblPasswortInfo");
            lblPasswortInfo.Name = "lblPasswortInfo";
            // 
            // groupPasswordSecurity
            // 
            resources.ApplyResources(groupPasswordSecurity, "groupPasswordSecurity");
            groupPasswordSecurity.Controls.Add(txtUserPassword);
            groupPasswordSecurity.Controls.Add(lblPasswortInfo);
            groupPasswordSecurity.Controls.Add(lblPassword);
            groupPasswordSecurity.Name = "groupPasswordSecurity";
            groupPasswordSecurity.TabStop = false;
            // 
            // groupUserInterface
            // 
            resources.ApplyResources(groupUserInterface, "groupUserInterface");
            groupUserInterface.Controls.Add(textZipFileName);
            groupUserInterface.Controls.Add(label1);
            groupUserInterface.Controls.Add(checkNoPassword);
            groupUserInterface.Controls.Add(checkStorePasswords);
            groupUserInterface.Name = "groupUserInterface";
            groupUserInterface.TabStop = false;
            // 
            // textZipFileName
            // 
            resources.ApplyResources(textZipFileName, "textZipFileName");
            textZipFileName.HideSelection = false;
            textZipFileName.Name = "textZipFileName";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // groupOptions
            // 
            resources.ApplyResources(groupOptions, "groupOptions");
            groupOptions.Controls.Add(checkAutoLoadPasswords);
            groupOptions.Name = "groupOptions";
            groupOptions.TabStop = false;
            // 
            // SettingsDialog
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = btnCancel;
            Controls.Add(groupOptions);
            Controls.Add(groupUserInterface);
            Controls.Add(groupPasswordSecurity);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += SettingsDialog_Load;
            groupPasswordSecurity.ResumeLayout(false);
            groupPasswordSecurity.PerformLayout();
            groupUserInterface.ResumeLayout(false);
            groupUserInterface.PerformLayout();
            groupOptions.ResumeLayout(false);
            groupOptions.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox checkStorePasswords;
        private System.Windows.Forms.CheckBox checkNoPassword;
        private System.Windows.Forms.CheckBox checkAutoLoadPasswords;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtUserPassword;
        private System.Windows.Forms.Label lblPasswortInfo;
        private GroupBox groupPasswordSecurity;
        private GroupBox groupUserInterface;
        private GroupBox groupOptions;
        private TextBox textZipFileName;
        private Label label1;
    }
}
