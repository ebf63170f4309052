/*
 * Shows the add-in's license status and lets the key be read or set through the key text box. On
 * load it fills three labels from the shared licensing instance that startup creates: its text, a
 * valid or invalid message, and the trial days left.
 */
using System;
using zalvevio.OutlookZipper.Properties;

namespace zalvevio.OutlookZipper.Forms
{
    public partial class LicensingDialog : OutlookZipperForm
    {
        public LicensingDialog()
        {
            InitializeComponent();
        }

        public string LicenseKey
        {
            get { return txtLicenseKey.Text; }
            set { txtLicenseKey.Text = value; }
        }

        /// <summary>
        /// Reads the shared instance once so that all three labels show the same license object.
        /// </summary>
        private void LicensingDialog_Load(object sender, EventArgs e)
        {
            var license = Zipper.Licensing.Instance;
            lblLicense.Text = license.ToString();
            lblLicenseState.Text = license.LicenseKeyValid ? Resources.InfoValidLicense : Resources.InfoInvalidLicense;
            lblTrialDays.Text = license.TrialRemainingDays.ToString();
        }
    }
}
