/*
 * Wraps the settings controls as plain properties, which a caller sets before showing the dialog
 * and reads back after OK. On load, the zip file name box is editable only if licensing grants
 * custom names; otherwise it is locked and set to a fixed name.
 */
using System;
using zalvevio.OutlookZipper.Zipper;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    public partial class SettingsDialog : OutlookZipperForm
    {
        public SettingsDialog()
        {
            InitializeComponent();
        }

        #region Setting Accessors

        public string UserPassword
        {
            get { return txtUserPassword.Text; }
            set { txtUserPassword.Text = value; }
        }

        public bool StorePasswords
        {
            get { return checkStorePasswords.Checked; }
            set { checkStorePasswords.Checked = value; }
        }

        public bool NoPassword
        {
            get { return checkNoPassword.Checked; }
            set { checkNoPassword.Checked = value; }
        }

        public string ZipFilename
        {
            get { return textZipFileName.Text; }
            set { textZipFileName.Text = value; }
        }

        public bool AutoLoadPasswords
        {
            get { return checkAutoLoadPasswords.Checked; }
            set { checkAutoLoadPasswords.Checked = value; }
        }

        #endregion

        private void SettingsDialog_Load(object sender, EventArgs e)
        {
            // Without the feature, any name set through ZipFilename before showing is overwritten
            // here, so the getter then returns the fixed name.
            if (Zipper.Licensing.Instance.FeatureCustomZipFilename)
            {
                textZipFileName.Enabled = true;
            }
            else
            {
                textZipFileName.Enabled = false;
                textZipFileName.Text = "Outlook-Zipper";
            }
        }
    }
}
