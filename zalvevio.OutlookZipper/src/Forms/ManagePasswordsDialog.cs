/*
 * Lets the user review and edit the zip passwords stored on Outlook contacts. When the form is
 * shown, it loads the stored entries under a progress dialog and adds one row per entry, keeping
 * the contact in the row's Tag so later edits write back to it. A row whose password is null shows
 * a mask and stays unchecked. Only a single checked row can be changed, while delete clears the
 * password of every selected row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using zalvevio.OutlookZipper.Zipper;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper.Forms
{
    public partial class ManagePasswordsDialog : OutlookZipperForm
    {
        /// <summary>
        /// Kept only so the stored passwords can be loaded when the form is shown.
        /// </summary>
        private readonly Outlook.Application _application;

        public ManagePasswordsDialog(Outlook.Application application)
        {
            _application = application;
            InitializeComponent();
        }

        private void ManagePasswordsDialog_Load(object sender, EventArgs e)
        {
        }
        private void ManagePasswordsDialog_Shown(object sender, EventArgs e)
        {
            // The load runs on Shown, so the progress dialog is owned by a visible form. A failure
            // shows the full exception text, and any rows added before it stay in the list.
            try
            {
                LoadPersistedPasswords();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString());
            }
        }

        private void LoadPersistedPasswords()
        {
            using (var dlg = new ProgressDialog<object>((dlgObject, state) =>
            {
                var dlgProgress = (ProgressDialog<object>)dlgObject;
                Cursor.Current = Cursors.WaitCursor;

                // Each entry is keyed by e-mail and holds owner, password and contact in that
                // order. The callback maps p.Current of p.Total onto the bar, so 3 of 12 gives
                // value 3 on a 0..12 range.
                var passwords = OutlookContact.LoadAllPasswords(_application, allUsers: true,
                    progressHandler: p =>
                    {
                        dlgProgress.ProgressMinimum = 0;
                        dlgProgress.ProgressMaximum = p.Total;
                        dlgProgress.ProgressValue = p.Current;
                    }
                    );

                //  fill password list 
                foreach (var passwordPair in passwords )
                {
                    string email = passwordPair.Key;
                    string owner = passwordPair.Value.Item1;
                    string password = passwordPair.Value.Item2;
                    Outlook.ContactItem contact = passwordPair.Value.Item3;

                    // A null password is shown as four asterisks and the row is left unchecked;
                    // Checked is what later permits changing it.
                    var lvItem = new ListViewItem(new string[] { owner, email, password ?? "****" })
                    {
                        Tag = contact,
                        Checked = password != null,
                    };
                    
                    listPasswords.Items.Add(lvItem);
                }

                if (passwords.Count > 0)
                {
                    foreach (ColumnHeader header in listPasswords.Columns)
                    {
                        // -2 lets the list view size each column by itself; an empty list keeps
                        // the designer widths.
                        header.Width = -2;
                    }
                }

                Cursor.Current = Cursors.Default;
                dlgProgress.Close();
            }, null))
            {
                dlg.Text = Properties.Resources.ProgressTitleLoadingPasswords;
                dlg.Message = Properties.Resources.ProgressMessageLoadingPasswords;
                dlg.ShowDialog(this);
            }
        }

        private void listPasswords_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Delete accepts any selection; change needs exactly one row whose password is known.
            buttonDeleteRecords.Enabled = listPasswords.SelectedIndices.Count > 0;
            buttonChangePassword.Enabled = (listPasswords.SelectedIndices.Count == 1) && 
                listPasswords.SelectedItems[0].Checked;
        }
        private void buttonDeleteRecords_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listPasswords.SelectedItems)
            {
                // Passing null clears the stored password on the contact before its row is
                // removed.
                OutlookContact.SetContactZipPassword((Outlook.ContactItem)item.Tag, zipPassword:  null);
                listPasswords.Items.Remove(item);
            }

            // Removing a row need not raise a selection change, so the buttons follow the rows left.
            listPasswords_ItemSelectionChanged(sender, null);
        }
        private void buttonChangePassword_Click(object sender, EventArgs e)
        {
            using (var dlg = new EditPasswordDialog())
            {
                var item = listPasswords.SelectedItems[0];

                // SubItems[2] is the password column, the third of the three columns.
                dlg.Password = item.SubItems[2].Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    var contact = (Outlook.ContactItem)item.Tag;

                    Cursor.Current = Cursors.WaitCursor;
                    OutlookContact.SetContactZipPassword(contact, dlg.Password);
                    item.SubItems[2].Text = dlg.Password;

                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void listPasswords_DoubleClick(object sender, EventArgs e)
        {
            // A double click changes only a row that the change button may change.
            if (buttonChangePassword.Enabled)
                buttonChangePassword_Click(sender, e);
        }
    }
}
