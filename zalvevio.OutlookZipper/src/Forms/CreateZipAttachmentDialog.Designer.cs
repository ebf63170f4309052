using System.ComponentModel;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    partial class CreateZipAttachmentDialog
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateZipAttachmentDialog));
            lblPassword = new Label();
            comboPassword = new ComboBox();
            buttonLoadPasswords = new Button();
            checkNoPassword = new CheckBox();
            checkStorePassword = new CheckBox();
            lblZipFilename = new Label();
            textZipFilename = new TextBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblPassword
            // 
            resources.ApplyResources(lblPassword, "lblPassword");
            lblPassword.Name = "lblPassword";
            // 
            // comboPassword
            // 
            resources.ApplyResources(comboPassword, "comboPassword");
            comboPassword.Name = "comboPassword";
            comboPassword.TextChanged += PasswordOptions_Changed;
            // 
            // buttonLoadPasswords
            // 
            resources.ApplyResources(buttonLoadPasswords, "buttonLoadPasswords");
            buttonLoadPasswords.Name = "buttonLoadPasswords";
            buttonLoadPasswords.UseVisualStyleBackColor = true;
            buttonLoadPasswords.Click += buttonLoadPasswords_Click;
            // 
            // checkNoPassword
            // 
            resources.ApplyResources(checkNoPassword, "checkNoPassword");
            checkNoPassword.Name = "checkNoPassword";
            checkNoPassword.UseVisualStyleBackColor = true;
            checkNoPassword.CheckedChanged += PasswordOptions_Changed;
            // 
            // checkStorePassword
            // 
            resources.ApplyResources(checkStorePassword, "checkStorePassword");
            checkStorePassword.Name = "checkStorePassword";
            checkStorePassword.UseVisualStyleBackColor = true;
            // 
            // lblZipFilename
            // 
            resources.ApplyResources(lblZipFilename, "lblZipFilename");
            lblZipFilename.Name = "lblZipFilename";
            // 
            // textZipFilename
            // 
            resources.ApplyResources(textZipFilename, "textZipFilename");
            textZipFilename.Name = "textZipFilename";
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
            // CreateZipAttachmentDialog
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = btnCancel;
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(textZipFilename);
            Controls.Add(lblZipFilename);
            Controls.Add(checkStorePassword);
            Controls.Add(checkNoPassword);
            Controls.Add(buttonLoadPasswords);
            Controls.Add(comboPassword);
            Controls.Add(lblPassword);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CreateZipAttachmentDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += CreateZipAttachmentDialog_Load;
            Shown += CreateZipAttachmentDialog_Shown;
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblPassword;
        private ComboBox comboPassword;
        private Button buttonLoadPasswords;
        private CheckBox checkNoPassword;
        private CheckBox checkStorePassword;
        private Label lblZipFilename;
        private TextBox textZipFilename;
        private Button btnOk;
        private Button btnCancel;
    }
}
