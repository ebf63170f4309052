using System.ComponentModel;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    partial class MessageDialog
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageDialog));
            btnOk = new Button();
            txtMessage = new TextBox();
            SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // txtMessage
            // 
            resources.ApplyResources(txtMessage, "txtMessage");
            txtMessage.BackColor = System.Drawing.SystemColors.Window;
            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.HideSelection = false;
            txtMessage.Name = "txtMessage";
            txtMessage.ReadOnly = true;
            // 
            // MessageDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(txtMessage);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessageDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += MessageDialog_Load;
            ResumeLayout(false);
            PerformLayout();

        }

        private TextBox txtMessage;
        private Button btnOk;
    }
}
