/*
 * Tests the licensing path against the shared add-in fixture: parsing of license strings, the
 * licensing dialog's round trip of a key, and what the ribbon does with a key that does not
 * validate. Each dialog is answered by a callback registered with Dialogs.Answer before the code
 * that opens it runs.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using zalvevio.OutlookZipper.Forms;

namespace zalvevio.OutlookZipper.Tests
{
    [Collection("add-in")]
    public class LicensingTests
    {
        private readonly AddInFixture fixture;

        public LicensingTests(AddInFixture fixture) => this.fixture = fixture;

        [Fact]
        public void ALicenseStringWithoutExactlyThreePartsIsRefusedBeforeAnyKeyIsRead()
        {
            // A two-part string and a four-part string both return null, so the part-count check
            // is covered on each side of three.
            Assert.Null(zalvevio.Licensing.LicenseKey.ParseAndValidate("a-b"));
            Assert.Null(zalvevio.Licensing.LicenseKey.ParseAndValidate("a-b-c-d"));
        }

        [Fact]
        public void TheDialogShowsTheLicenseStateAndTheGivenKeyAndHandsBackTheTypedOne()
        {
            string state = null, shown = null;
            // This callback runs while ShowDialog below is blocking. It captures the label and the
            // box as they first appear, then overwrites the key and presses OK.
            Dialogs.Answer<LicensingDialog>(dlg =>
            {
                state = dlg.Find<Label>("lblLicenseState").Text;
                var key = dlg.Find<TextBox>("txtLicenseKey");
                shown = key.Text;
                key.Text = "000001-01S1-typed";
                dlg.Press("btnOk");
            });

            // LicenseKey is set before the dialog is shown, so the box should show the given key.
            // After OK, the property must return what the callback typed.
            using (var dlg = new LicensingDialog { LicenseKey = "000001-01S1-given" })
            {
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.Equal("000001-01S1-typed", dlg.LicenseKey);
            }

            // These are checked only after the dialog closes because the callback just stored the
            // values.
            Assert.Equal("The license is not valid.", state);
            Assert.Equal("000001-01S1-given", shown);
        }

        [Fact]
        public void AKeyThatCannotBeValidatedIsNeitherKeptNorUsed()
        {
            var mailbox = new Mailbox(fixture, "", "", "a.txt");
            Dialogs.Answer<LicensingDialog>(dlg =>
            {
                // This key has three dash-separated parts, unlike the strings refused in the first
                // test.
                dlg.LicenseKey = "000001-01S1-c2lnbmF0dXJl";
                dlg.Press("btnOk");
            });

            // Record.Exception swallows anything the click throws, so only the resulting state is
            // checked.
            Record.Exception(() => mailbox.Ribbon.buttonLicensing.PerformClick());

            // The licensing object is the same instance captured at start, so nothing replaced it.
            Assert.Same(fixture.LicensingAtStart, Zipper.Licensing.Instance);
            // Both path spellings are checked so that the separator form cannot hide a written key
            // file.
            Assert.False(File.Exists(Path.Combine(fixture.ConfigFolder, @"zalvevio\OutlookZipper\license.key")));
            Assert.False(File.Exists(Path.Combine(fixture.ConfigFolder, "zalvevio", "OutlookZipper", "license.key")));
            Assert.False(mailbox.Ribbon.buttonZipAttachments.Enabled);
        }
    }
}
