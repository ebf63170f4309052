/*
 * Modal dialog that gathers the zip options for a mail item: a password or none, whether to store
 * the password, and the archive file name. Load applies the license to the file name box, then
 * runs the same enabling rule that the password combo and the no-password box trigger when they
 * change. Shown optionally loads the recipients' stored passwords. Loading runs inside a progress
 * dialog that fills the password combo from the mail item given to the constructor. Callers set
 * the properties before showing and read them back after OK.
 */
using System;
using System.Windows.Forms;
using zalvevio.OutlookZipper.Properties;
using zalvevio.OutlookZipper.Zipper;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper.Forms
{
    public partial class CreateZipAttachmentDialog : OutlookZipperForm
    {
        /// <summary>
        /// This is read only when the recipients' passwords are loaded.
        /// </summary>
        private readonly Outlook.MailItem _mailItem;

        public CreateZipAttachmentDialog(Outlook.MailItem mailItem)
        {
            _mailItem = mailItem;
            InitializeComponent();
        }

        /// <summary>
        /// Load the recipients' stored passwords as soon as the dialog is shown.
        /// </summary>
        public bool AutoLoadPasswords { get; set; }

        /// <summary>
        /// A password is stored only where the license allows it and a password is used.
        /// </summary>
        public bool StorePassword
        {
            // Returns false when no password is used or the license lacks storing, even if the box
            // is still checked, because disabling a check box does not clear it.
            get { return checkStorePassword.Checked && IsPasswordStorable; }
            set { checkStorePassword.Checked = value; }
        }

        public bool UseNoPassword
        {
            get { return checkNoPassword.Checked; }
            set { checkNoPassword.Checked = value; }
        }

        public string ZipFilename
        {
            get { return textZipFilename.Text; }
            set { textZipFilename.Text = value; }
        }

        public string ZipPassword
        {
            get { return comboPassword.Text; }
            set { comboPassword.Text = value; }
        }

        /// <summary>
        /// StorePassword and the enabling rule both use this, so they always agree.
        /// </summary>
        private bool IsPasswordStorable => Zipper.Licensing.Instance.FeatureStorePassword && !UseNoPassword;

        private void CreateZipAttachmentDialog_Load(object sender, EventArgs e)
        {
            // The file name follows the same rule as in SettingsDialog_Load.
            if (Zipper.Licensing.Instance.FeatureCustomZipFilename)
            {
                textZipFilename.Enabled = true;
            }
            else
            {
                textZipFilename.Enabled = false;
                // This overwrites any name the caller set, because Load runs at ShowDialog, after
                // the properties were assigned.
                textZipFilename.Text = "Outlook-Zipper";
            }

            // Called directly so the enabled states match the values the caller set before
            // showing.
            PasswordOptions_Changed(sender, e);
        }

        private void CreateZipAttachmentDialog_Shown(object sender, EventArgs e)
        {
            if (AutoLoadPasswords)
            {
                LoadRecipientsPasswords();
            }
        }

        private void buttonLoadPasswords_Click(object sender, EventArgs e)
        {
            LoadRecipientsPasswords();
        }

        private void PasswordOptions_Changed(object sender, EventArgs e)
        {
            comboPassword.Enabled = !UseNoPassword;
            buttonLoadPasswords.Enabled = !UseNoPassword;
            // Storing is offered only when the license allows it and a password is used.
            checkStorePassword.Enabled = IsPasswordStorable;
            // OK needs either no password or a non-empty one. For example, with the box unchecked
            // and empty text, OK stays disabled until something is typed or loaded.
            btnOk.Enabled = UseNoPassword || !string.IsNullOrEmpty(ZipPassword);
        }

        /// <summary>
        /// Offer the passwords stored for the recipients in the password list, the first one
        /// selected.
        /// </summary>
        private void LoadRecipientsPasswords()
        {
            // The delegate receives the progress dialog and the mail item passed as the second
            // constructor argument. It closes the dialog itself, which ends ShowDialog below.
            using (var dlg = new ProgressDialog<Outlook.MailItem>((dlgObject, mailItem) =>
            {
                var dlgProgress = (ProgressDialog<Outlook.MailItem>)dlgObject;
                Cursor.Current = Cursors.WaitCursor;

                var passwords = OutlookContact.GetRecipientsZipPasswords(mailItem, p =>
                {
                    // Each report maps onto the bar from 0 to Total. For example, Current 3 of
                    // Total 10 fills 30 percent.
                    dlgProgress.ProgressMinimum = 0;
                    dlgProgress.ProgressMaximum = p.Total;
                    dlgProgress.ProgressValue = p.Current;
                });

                // The combo is cleared first so that repeated loads do not duplicate entries.
                comboPassword.Items.Clear();
                comboPassword.Items.AddRange(passwords.ToArray());
                if (passwords.Count > 0)
                {
                    // Selecting the first item sets the combo's text, which raises
                    // PasswordOptions_Changed and can enable OK.
                    comboPassword.SelectedIndex = 0;
                }

                // The cursor is restored before closing, so the wait cursor does not outlast the
                // load.
                Cursor.Current = Cursors.Default;
                dlgProgress.Close();
            }, _mailItem))
            {
                dlg.Text = Resources.ProgressTitleLoadingPassword;
                dlg.Message = Resources.ProgressMessageLoadingPassword;
                dlg.ShowDialog(this);
            }
        }
    }
}
