/*
 * Checks the settings and licensing captured when the add-in started. It also checks that the zip
 * button follows the missing license, recomputed on each attachment change only until the compose
 * window closes.
 */
using System.IO;
using Xunit;
using zalvevio.OutlookZipper.Zipper;

namespace zalvevio.OutlookZipper.Tests
{
    [Collection("add-in")]
    public class StartTests
    {
        private readonly AddInFixture fixture;

        public StartTests(AddInFixture fixture) => this.fixture = fixture;

        [Fact]
        public void StartLoadsSettingsAndKeepsCreateZipDisabledWithoutLicense()
        {
            // These values are the state the fixture captured at start: stored passwords on, a
            // custom name, the fixture's user password hash, and no valid license.
            Assert.True(fixture.SettingsAtStart.StorePasswords);
            Assert.Equal("Q3/report.zip", fixture.SettingsAtStart.ZipFilename);
            Assert.Equal(Crypto.InitializeFromPassword(AddInFixture.UserPassword).PasswordHashBase64, fixture.SettingsAtStart.PasswordHash);
            Assert.False(fixture.LicensingAtStart.LicenseKeyValid);

            var mailbox = new Mailbox(fixture, "", "", "a.txt");
            Assert.False(mailbox.Ribbon.buttonZipAttachments.Enabled);
            Assert.True(mailbox.Ribbon.buttonSettings.Enabled);

            // The button is re-evaluated when an attachment is added, until the window closes.
            var file = Path.Combine(mailbox.Folder, "a.txt");
            // The button is forced on so the next Add shows whether the add-in recomputes it.
            // Without a license, the Add turns it back off.
            mailbox.Ribbon.buttonZipAttachments.Enabled = true;
            mailbox.Draft.Attachments.Add(file);
            Assert.False(mailbox.Ribbon.buttonZipAttachments.Enabled);
            // After OnClose the forced value survives the next Add, so no recomputation happens
            // once the window has closed.
            mailbox.Ribbon.OnClose();
            mailbox.Ribbon.buttonZipAttachments.Enabled = true;
            mailbox.Draft.Attachments.Add(file);
            Assert.True(mailbox.Ribbon.buttonZipAttachments.Enabled);
        }
    }
}
