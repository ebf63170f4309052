/*
 * Tests the settings dialog as opened from the ribbon, and the loading of the settings file. The
 * constructor gives every test fresh settings with the fixture's start password hash and the file
 * name Archive. Dispose restores the fixture's start licensing, because one test replaces it.
 * Saved values are checked by reading the file back with Settings.Load. Re-encryption is checked
 * by comparing a contact's stored property before and after the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using zalvevio.OutlookZipper.Forms;
using zalvevio.OutlookZipper.Zipper;
using static zalvevio.OutlookZipper.Tests.Mailbox;

namespace zalvevio.OutlookZipper.Tests
{
    [Collection("add-in")]
    public class SettingsTests : IDisposable
    {
        private readonly AddInFixture fixture;

        public SettingsTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            Settings.Instance = new Settings { PasswordHash = fixture.SettingsAtStart.PasswordHash, ZipFilename = "Archive" };
        }

        /// <summary>
        /// This runs after every test. Restoring unconditionally keeps the free edition set below
        /// from leaking into later tests.
        /// </summary>
        public void Dispose() => Zipper.Licensing.Instance = fixture.LicensingAtStart;

        [Fact]
        public void SettingsAreWrittenAndAChangedUserPasswordReEncryptsStoredPasswords()
        {
            // Outlook started for the compose window alone, with no explorer window
            var mailbox = new Mailbox(fixture, "{\"CurrentUser\":{\"Type\":\"SMTP\",\"Address\":\"" + CurrentUser + "\"},\"Explorer\":false,\"Draft\":{\"Recipients\":[]}," +
                "\"Contacts\":[{\"EntryID\":\"C1\",\"Email1AddressType\":\"SMTP\",\"Email1Address\":\"bernd@example.com\"," +
                "\"UserProperties\":{\"ZipperPassword:bob@example.org\":\"another user's\"}}]}", new string[0]);
            // The password is encrypted under the start password, before the dialog changes the
            // user password.
            OutlookContact.SetContactZipPassword(mailbox.ContactOf("bernd@example.com"), "alpha");
            // The old crypto is kept so the test can show afterwards that it no longer reads the
            // stored value.
            var oldCrypto = Settings.Instance.Crypto;
            Dialogs.Answer<SettingsDialog>(dlg =>
            {
                dlg.StorePasswords = true;
                dlg.NoPassword = true;
                dlg.AutoLoadPasswords = true;
                dlg.ZipFilename = "Mail";
                // Setting a new user password is what should re-encrypt stored passwords when OK
                // is pressed.
                dlg.UserPassword = "new user password";
                dlg.Press("btnOk");
            });

            mailbox.Ribbon.buttonSettings.PerformClick();

            // Load reads the settings file rather than Settings.Instance, so these values must
            // have been written to disk.
            var loaded = Settings.Load();
            // The expected hash is derived from the new password the same way. Equality shows the
            // same password gives the same base64 hash.
            Assert.Equal(new object[] { true, true, true, "Mail", Crypto.InitializeFromPassword("new user password").PasswordHashBase64 },
                new object[] { loaded.StorePasswords, loaded.NoPassword, loaded.AutoLoadPasswords, loaded.ZipFilename, loaded.PasswordHash });
            var stored = mailbox.StoredProperty("bernd@example.com");
            // The new crypto decrypts the value to alpha, and restoring the old crypto makes the
            // same value unreadable. Together these show the value was re-encrypted rather than
            // copied.
            Assert.Equal("alpha", OutlookContact.AddressbookPassword.DecryptPasswordFromJson(stored));
            Settings.Instance.Crypto = oldCrypto;
            Assert.Null(OutlookContact.AddressbookPassword.DecryptPasswordFromJson(stored));
        }

        [Fact]
        public void AnUntouchedUserPasswordReEncryptsNothing()
        {
            var mailbox = new Mailbox(fixture, Contact("C1", "bernd@example.com"), "");
            OutlookContact.SetContactZipPassword(mailbox.ContactOf("bernd@example.com"), "alpha");
            // The ciphertext is captured for an exact string comparison after OK.
            var before = mailbox.StoredProperty("bernd@example.com");
            Dialogs.Answer<SettingsDialog>(dlg =>
            {
                // Only StorePasswords changes here; UserPassword is never set.
                dlg.StorePasswords = true;
                dlg.Press("btnOk");
            });

            mailbox.Ribbon.buttonSettings.PerformClick();

            Assert.True(Settings.Load().StorePasswords);
            // An unchanged hash and an identical ciphertext show that nothing was re-encrypted.
            Assert.Equal(fixture.SettingsAtStart.PasswordHash, Settings.Instance.PasswordHash);
            Assert.Equal(before, mailbox.StoredProperty("bernd@example.com"));
        }

        [Fact]
        public void WithoutTheCustomFileNameFeatureTheFixedNameIsShownReadOnly()
        {
            // This replaces the licensing for this test only; Dispose puts the start instance
            // back.
            Zipper.Licensing.Instance = new Zipper.Licensing { Edition = Zipper.Licensing.EditionFlag.Free };
            var mailbox = new Mailbox(fixture, "", "");
            TextBox name = null;
            Dialogs.Answer<SettingsDialog>(dlg =>
            {
                name = dlg.Find<TextBox>("textZipFileName");
                dlg.Press("btnCancel");
            });

            mailbox.Ribbon.buttonSettings.PerformClick();

            // The captured control is read after Cancel and still holds the fixed name and the
            // disabled state set at load.
            Assert.Equal("Outlook-Zipper", name.Text);
            Assert.False(name.Enabled);
        }

        [Fact]
        public void AMissingOrCorruptSettingsFileLoadsTheDefaults()
        {
            // null stands for a missing file, and the other entry for unparsable content. Both
            // must yield the defaults.
            foreach (var content in new[] { null, "{ not json" })
            {
                // The file is deleted in both passes, so the first pass has no file and the second
                // has only the corrupt text.
                File.Delete(fixture.SettingsFile);
                if (content != null)
                {
                    File.WriteAllText(fixture.SettingsFile, content);
                }

                var loaded = Settings.Load();

                Assert.Equal(new object[] { false, false, false, "Archive", true },
                    new object[] { loaded.StorePasswords, loaded.NoPassword, loaded.AutoLoadPasswords, loaded.ZipFilename, loaded.IsDefaultPassword });
            }
        }
    }
}
