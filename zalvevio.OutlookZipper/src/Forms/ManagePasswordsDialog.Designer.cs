using System.ComponentModel;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    partial class ManagePasswordsDialog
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
            ColumnHeader columnHeaderContact;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManagePasswordsDialog));
            lblManagePasswords = new Label();
            listPasswords = new ListView();
            columnHeaderOwner = new ColumnHeader();
            columnHeaderContact = new ColumnHeader();
            columnHeaderPassword = new ColumnHeader();
            buttonDeleteRecords = new Button();
            btnOk = new Button();
            buttonChangePassword = new Button();
            SuspendLayout();
            // 
            // lblManagePasswords
            // 
            resources.ApplyResources(lblManagePasswords, "lblManagePasswords");
            lblManagePasswords.Name = "lblManagePasswords";
            // 
            // listPasswords
            // 
            resources.ApplyResources(listPasswords, "listPasswords");
            listPasswords.Columns.AddRange(new ColumnHeader[] { columnHeaderOwner, columnHeaderContact, columnHeaderPassword });
            listPasswords.FullRowSelect = true;
            listPasswords.GridLines = true;
            listPasswords.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listPasswords.HideSelection = false;
            listPasswords.Name = "listPasswords";
            listPasswords.UseCompatibleStateImageBehavior = false;
            listPasswords.View = View.Details;
            listPasswords.ItemSelectionChanged += listPasswords_ItemSelectionChanged;
            listPasswords.DoubleClick += listPasswords_DoubleClick;
            // 
            // columnHeaderOwner
            // 
            resources.ApplyResources(columnHeaderOwner, "columnHeaderOwner");
            // 
            // columnHeaderContact
            // 
            resources.ApplyResources(columnHeaderContact, "columnHeaderContact");
            // 
            // columnHeaderPassword
            // 
            resources.ApplyResources(columnHeaderPassword, "columnHeaderPassword");
            // 
            // buttonDeleteRecords
            // 
            resources.ApplyResources(buttonDeleteRecords, "buttonDeleteRecords");
            buttonDeleteRecords.Name = "buttonDeleteRecords";
            buttonDeleteRecords.UseVisualStyleBackColor = true;
            buttonDeleteRecords.Click += buttonDeleteRecords_Click;
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // buttonChangePassword
            // 
            resources.ApplyResources(buttonChangePassword, "buttonChangePassword");
            buttonChangePassword.Name = "buttonChangePassword";
            buttonChangePassword.UseVisualStyleBackColor = true;
            buttonChangePassword.Click += buttonChangePassword_Click;
            // 
            // ManagePasswordsDialog
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(buttonChangePassword);
            Controls.Add(btnOk);
            Controls.Add(buttonDeleteRecords);
            Controls.Add(listPasswords);
            Controls.Add(lblManagePasswords);
            Name = "ManagePasswordsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += ManagePasswordsDialog_Load;
            Shown += ManagePasswordsDialog_Shown;
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.Label lblManagePasswords;
        private System.Windows.Forms.ListView listPasswords;
        private System.Windows.Forms.ColumnHeader columnHeaderPassword;
        private System.Windows.Forms.Button buttonDeleteRecords;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button buttonChangePassword;
        private System.Windows.Forms.ColumnHeader columnHeaderOwner;
    }
}
