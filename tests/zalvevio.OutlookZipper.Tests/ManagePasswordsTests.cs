/*
 * Drives the password management dialog from the ribbon against contacts built by the fixture's
 * mailbox. It checks which stored passwords are listed, how they are shown, and that changes and
 * deletions reach the contacts' stored properties. The constructor replaces the static
 * Settings.Instance with fresh settings that carry only the fixture's start password hash, so each
 * test starts from that state. Rows flattens each list item into owner|address|password for
 * comparison.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using zalvevio.OutlookZipper.Forms;
using zalvevio.OutlookZipper.Zipper;
using static zalvevio.OutlookZipper.Tests.Mailbox;

namespace zalvevio.OutlookZipper.Tests
{
    [Collection("add-in")]
    public class ManagePasswordsTests
    {
        private readonly AddInFixture fixture;

        public ManagePasswordsTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            // Settings.Instance is static and shared by the whole collection, so changes left by
            // other test classes would otherwise carry over.
            Settings.Instance = new Settings { PasswordHash = fixture.SettingsAtStart.PasswordHash };
        }

        [Fact]
        public void ListsStoredPasswordsAndChangesAndDeletesThem()
        {
            var mailbox = new Mailbox(fixture, Contact("C1", "bernd@example.com") + "," + Contact("C2", "carl@example.com"), "");
            OutlookContact.SetContactZipPassword(mailbox.ContactOf("bernd@example.com"), "alpha");
            OutlookContact.SetContactZipPassword(mailbox.ContactOf("carl@example.com"), "beta");
            string[] listed = null, left = null;
            var changeEnabledAfterDelete = true;
            // The second argument is a condition on the dialog. Here it requires the list to be
            // filled before the callback acts.
            Dialogs.Answer<ManagePasswordsDialog>(dlg =>
            {
                var list = dlg.Find<ListView>("listPasswords");
                listed = Rows(list);
                list.Items[0].Selected = true;
                // This is registered before the change button is pressed, because that press opens
                // the editor and the answer must already be waiting.
                Dialogs.Answer<EditPasswordDialog>(edit =>
                {
                    edit.Password = "gamma";
                    edit.Press("btnOk");
                });
                dlg.Press("buttonChangePassword");
                // The selection moves to the second row so that the delete removes only carl's
                // record. Bernd's row, now showing gamma, stays.
                list.Items[0].Selected = false;
                list.Items[1].Selected = true;
                dlg.Press("buttonDeleteRecords");
                left = Rows(list);
                // This is read after the deletion, when the selected row no longer exists.
                changeEnabledAfterDelete = dlg.Find<Button>("buttonChangePassword").Enabled;
                dlg.Press("btnOk");
            }, dlg => dlg.Find<ListView>("listPasswords").Items.Count > 0);

            mailbox.Ribbon.buttonManagePasswords.PerformClick();

            // Rows appear in contact order, with the current user as owner and the decrypted
            // password.
            Assert.Equal(new[] { CurrentUser + "|bernd@example.com|alpha", CurrentUser + "|carl@example.com|beta" }, listed);
            Assert.Equal(new[] { CurrentUser + "|bernd@example.com|gamma" }, left);
            Assert.False(changeEnabledAfterDelete);
            // The edit reached the contact: its stored property decrypts to gamma under the
            // current crypto.
            Assert.Equal("gamma", OutlookContact.AddressbookPassword.DecryptPasswordFromJson(mailbox.StoredProperty("bernd@example.com")));
            // Carl's stored property is gone rather than blanked.
            Assert.Null(mailbox.StoredProperty("carl@example.com"));
        }

        [Fact]
        public void PasswordsOfAnotherUserPasswordAreMaskedAndUnchangeableAndContactsWithoutAddressOrPasswordAreNotListed()
        {
            // The crypto is swapped for one derived from another password just long enough to
            // encrypt "foreign", then restored. After that, "foreign" cannot be decrypted under
            // the current settings.
            var current = Settings.Instance.Crypto;
            Settings.Instance.Crypto = Crypto.InitializeFromPassword("another user password");
            var foreign = OutlookContact.AddressbookPassword.EncryptToJson("hidden");
            Settings.Instance.Crypto = current;
            var mine = OutlookContact.AddressbookPassword.EncryptToJson("mine");
            // C1 holds the foreign ciphertext. C2 has an address but no password. Next comes a
            // contact group. C3 has the current user's password but no address. C4 has that
            // password under its second address field, which is the same address as C1.
            var mailbox = new Mailbox(fixture, Contact("C1", "foreign@example.com", foreign) + "," + Contact("C2", "none@example.com") + "," + ContactGroup + "," +
                "{\"EntryID\":\"C3\",\"UserProperties\":{\"ZipperPassword:" + CurrentUser + "\":" + System.Text.Json.JsonSerializer.Serialize(mine) + "}}," +
                "{\"EntryID\":\"C4\",\"Email2AddressType\":\"SMTP\",\"Email2Address\":\"foreign@example.com\",\"UserProperties\":{\"ZipperPassword:" + CurrentUser + "\":" + System.Text.Json.JsonSerializer.Serialize(mine) + "}}", "");
            string[] listed = null;
            bool changeEnabled = true, editorOpened = false;
            Dialogs.Answer<ManagePasswordsDialog>(dlg =>
            {
                var list = dlg.Find<ListView>("listPasswords");
                listed = Rows(list);
                // The first row is the masked foreign one, so the change button must stay disabled
                // for it.
                list.Items[0].Selected = true;
                changeEnabled = dlg.Find<Button>("buttonChangePassword").Enabled;
                // The using block scopes this answer to the double-click alone. editorOpened stays
                // false only if the double-click on the masked row opens no editor.
                using (Dialogs.Answer<EditPasswordDialog>(edit =>
                {
                    editorOpened = true;
                    edit.Press("btnCancel");
                }))
                {
                    // OnDoubleClick is protected on Control, so reflection raises the list's
                    // DoubleClick as a user's double-click would.
                    typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
                }
                dlg.Press("btnOk");
            });

            mailbox.Ribbon.buttonManagePasswords.PerformClick();

            // The foreign password shows as four asterisks, and C4 is listed by its second
            // address. C2, C3 and the group do not appear.
            Assert.Equal(new[] { CurrentUser + "|foreign@example.com|****", CurrentUser + "|foreign@example.com|mine" }, listed);
            Assert.False(changeEnabled);
            Assert.False(editorOpened);
            // The foreign ciphertext is left exactly as it was stored.
            Assert.Equal(foreign, mailbox.StoredProperty("foreign@example.com"));
        }

        /// <summary>
        /// Joins the text of each row's sub-items with "|", in list order.
        /// </summary>
        private static string[] Rows(ListView list) =>
            list.Items.Cast<ListViewItem>().Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
    }
}
