/*
 * Small modal editor for one password. Its OK button is enabled only while the text box is
 * non-empty.
 */
using System;

namespace zalvevio.OutlookZipper.Forms
{
    public partial class EditPasswordDialog : OutlookZipperForm
    {
        public EditPasswordDialog()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        private void EditPasswordDialog_Load(object sender, EventArgs e)
        {
            // Runs the rule once at load, so a preset Password, empty or not, sets OK correctly.
            txtPassword_TextChanged(sender, e);
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = txtPassword.Text.Length > 0;
        }
    }
}
