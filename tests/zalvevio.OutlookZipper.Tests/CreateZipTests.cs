using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using zalvevio.OutlookZipper.Forms;
using zalvevio.OutlookZipper.Zipper;
using static zalvevio.OutlookZipper.Tests.Mailbox;

namespace zalvevio.OutlookZipper.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these tests need because
    /// they replace static settings and licensing.
    /// </summary>
    [Collection("add-in")]
    public class CreateZipTests : IDisposable
    {
        private readonly AddInFixture fixture;

        public CreateZipTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            // The slash in the zip name must not reach the attachment: the first test expects
            // Q3_report.zip.
            Settings.Instance = new Settings { StorePasswords = true, ZipFilename = "Q3/report.zip" };
        }

        /// <summary>
        /// Undoes the Free edition licensing that a test may set, so later tests see the fixture's
        /// licensing again.
        /// </summary>
        public void Dispose() => Zipper.Licensing.Instance = fixture.LicensingAtStart;

        [Fact]
        public void CreateZipReplacesTheAttachmentsByOneZipAndStoresItsPasswordForTheRecipients()
        {
            var mailbox = new Mailbox(fixture, Contact("C1", "bernd@example.com") + "," + Contact("C2", "carl@example.com"),
                Recipient("bernd@example.com") + "," + Recipient("carl@example.com"), "one.txt", "two.txt");
            // The answer is registered before the click that opens the dialog; Press then presses
            // its OK button.
            Dialogs.Answer<CreateZipAttachmentDialog>(dlg =>
            {
                dlg.ZipPassword = "pw";
                dlg.Press("btnOk");
            });

            mailbox.Ribbon.buttonZipAttachments.PerformClick();

            Assert.Equal(1, mailbox.Draft.Attachments.Count);
            Assert.Equal("Q3_report.zip", mailbox.Draft.Attachments[1].FileName);
            var zipPath = Path.Combine(mailbox.Folder, "sent.zip");
            mailbox.Draft.Attachments[1].SaveAsFile(zipPath);
            Assert.Equal(new[] { "one.txt: content of one.txt", "two.txt: content of two.txt" }, ReadZip(zipPath, "pw"));
            // Reading with a wrong password or with none must fail, which shows that the entries
            // are encrypted.
            Assert.ThrowsAny<Exception>(() => ReadZip(zipPath, "wrong"));
            Assert.ThrowsAny<Exception>(() => ReadZip(zipPath, null));

            // Storing is awaited with WaitFor, because it may finish after the click returns. Each
            // stored property is then put on a lone contact in a fresh mailbox, and reading it
            // back must give the one password "pw".
            Dialogs.WaitFor(() => mailbox.StoredProperty("bernd@example.com") != null && mailbox.StoredProperty("carl@example.com") != null);
            foreach (var address in new[] { "bernd@example.com", "carl@example.com" })
            {
                var draftToOne = new Mailbox(fixture, Contact("C1", address, mailbox.StoredProperty(address)), Recipient(address));
                Assert.Equal(new[] { "pw" }, OutlookContact.GetRecipientsZipPasswords(draftToOne.Draft, null));
            }
        }

        [Fact]
        public void NoPasswordGivesAnOpenZipOfEveryAttachmentAndStoresNothing()
        {
            var mailbox = new Mailbox(fixture, Contact("C1", "bernd@example.com"), Recipient("bernd@example.com"), "one.txt");
            // A second attachment with the same file name, from another folder; the zip must name
            // it "one (2).txt".
            var sameName = Path.Combine(Directory.CreateDirectory(Path.Combine(mailbox.Folder, "other")).FullName, "one.txt");
            File.WriteAllText(sameName, "other content");
            mailbox.Draft.Attachments.Add(sameName);
            Dialogs.Answer<CreateZipAttachmentDialog>(dlg =>
            {
                dlg.UseNoPassword = true;
                dlg.Press("btnOk");
            });

            mailbox.Ribbon.buttonZipAttachments.PerformClick();

            var zipPath = Path.Combine(mailbox.Folder, "sent.zip");
            mailbox.Draft.Attachments[1].SaveAsFile(zipPath);
            Assert.Equal(new[] { "one.txt: content of one.txt", "one (2).txt: other content" }, ReadZip(zipPath, null));
            // Gives any late storing time to happen before the test asserts that nothing was
            // stored.
            Thread.Sleep(500);
            Assert.Null(mailbox.StoredProperty("bernd@example.com"));
        }

        [Fact]
        public void SeveralAttachmentsWithoutTheMultipleFilesFeatureAreLeftAsTheyWere()
        {
            // The Free edition lacks the feature for several files. Two attachments must therefore
            // bring up the licensing message and leave both attachments unchanged.
            Zipper.Licensing.Instance = new Zipper.Licensing { Edition = Zipper.Licensing.EditionFlag.Free };
            // An empty contacts string and an empty recipients string give a mailbox with no
            // contacts and no recipients.
            var mailbox = new Mailbox(fixture, "", "", "one.txt", "two.txt");
            string title = null, message = null;
            Dialogs.Answer<MessageDialog>(dlg =>
            {
                title = dlg.Text;
                message = dlg.Find<TextBox>("txtMessage").Text;
                dlg.Press("btnOk");
            });

            mailbox.Ribbon.buttonZipAttachments.PerformClick();

            Assert.Equal("Feature not licensed", title);
            Assert.Contains("Free edition", message);
            Assert.Equal(new[] { "one.txt", "two.txt" }, new[] { mailbox.Draft.Attachments[1].FileName, mailbox.Draft.Attachments[2].FileName });
        }

        [Fact]
        public void PasswordsAreStoredForContactsFoundDirectlyOrThroughTheExchangeDirectoryAndOnlyForThose()
        {
            // The sample mailbox's three contacts are checked in folder order with FindForUser.
            // Only the first two may hold the password.
            var sample = new Mailbox(fixture, File.ReadAllText("sample-mailbox.json"), new string[0]);
            OutlookContact.SetRecipientsZipPasswords(sample.Draft, "pw");
            var stored = sample.Application.Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts).Items
                .Cast<Microsoft.Office.Interop.Outlook.ContactItem>().Select(c => c.UserProperties.FindForUser("anna.berger@example.org", "ZipperPassword") != null);
            Assert.Equal(new[] { true, true, false }, stored);

            // A contact group, a recipient matching no contact, and an address that two contacts
            // share: the mailbox file must end up holding no password for any of them.
            var mailbox = new Mailbox(fixture, ContactGroup + "," + Contact("C1", "bernd@example.com") + "," + Contact("C2", "twice@example.com") + "," + Contact("C3", "twice@example.com"),
                Recipient("stranger@example.com") + "," + Recipient("twice@example.com"));
            OutlookContact.SetRecipientsZipPasswords(mailbox.Draft, "pw");
            Assert.DoesNotContain("ZipperPassword", File.ReadAllText(mailbox.Path));
        }

        /// <summary>
        /// Returns "name: content" for each entry, in the zip's order; a null password opens an
        /// unencrypted zip, and a wrong one makes reading throw.
        /// </summary>
        private static string[] ReadZip(string path, string password)
        {
            using (var zip = new ZipFile(path) { Password = password })
            {
                return zip.Cast<ZipEntry>().Select(entry =>
                {
                    using (var reader = new StreamReader(zip.GetInputStream(entry)))
                    {
                        return entry.Name + ": " + reader.ReadToEnd();
                    }
                }).ToArray();
            }
        }
    }
}
