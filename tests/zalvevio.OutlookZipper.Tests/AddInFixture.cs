/*
 * Test scaffolding: AddInFixture starts the add-in once through AddInHost, with a settings file in
 * a fresh temporary folder, and xUnit shares that fixture across the "add-in" collection. Each
 * Mailbox writes its own mailbox JSON under that folder, opens it as an Outlook Application,
 * attaches generated files to the draft, then opens the ribbon on the draft's inspector. Dialogs
 * answers modal forms from a UI-thread timer and polls for work done on pool threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using zalvevio.OutlookZipper.Zipper;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper.Tests
{
    /// <summary>
    /// The add-in started once, as the host starts it, with its settings in a temporary folder.
    /// </summary>
    public sealed class AddInFixture
    {
        public const string UserPassword = "user secret";

        public AddInFixture()
        {
            ConfigFolder = Path.Combine(Path.GetTempPath(), "zipper-tests-" + Guid.NewGuid().ToString("N"));
            // Set process-wide before the host starts the add-in; the settings path below is built
            // under this folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigFolder);
            SettingsFile = Path.Combine(ConfigFolder, "zalvevio", "OutlookZipper", "settings.json");
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllText(SettingsFile, "{\"StorePasswords\":true,\"NoPassword\":false,\"AutoLoadPasswords\":false," +
                "\"PasswordHash\":\"" + Crypto.InitializeFromPassword(UserPassword).PasswordHashBase64 + "\",\"ZipFilename\":\"Q3/report.zip\"}");

            // Must run before any Windows Forms control is created; with ThrowException, an
            // exception in a UI event handler reaches the test instead of opening the error
            // dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // Start needs exactly one OutlookAddInBase subclass in the assembly, since Single
            // throws otherwise, and runs Initialize and then FinishInitialization.
            Host = new AddInHost(typeof(ThisAddIn).Assembly);
            Host.Start();
            SettingsAtStart = Settings.Instance;
            LicensingAtStart = Zipper.Licensing.Instance;
        }

        public string ConfigFolder { get; }

        public string SettingsFile { get; }

        public AddInHost Host { get; }

        public Settings SettingsAtStart { get; }

        internal Zipper.Licensing LicensingAtStart { get; }
    }

    /// <summary>
    /// Test classes marked with this collection name share the one AddInFixture and do not run in
    /// parallel with one another.
    /// </summary>
    [CollectionDefinition("add-in")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }

    /// <summary>
    /// A mailbox file with a draft holding the given files, opened in the add-in's ribbon as the
    /// host opens it. Its current user is anna@example.org, as in the sample mailbox.
    /// </summary>
    public sealed class Mailbox
    {
        public const string CurrentUser = "anna@example.org";

        /// <summary>
        /// contacts and recipients are comma-separated JSON objects spliced into arrays; with no
        /// Explorer key ActiveExplorer is not null, and with no Directory key no entry id or EX
        /// address resolves.
        /// </summary>
        public Mailbox(AddInFixture fixture, string contacts, string recipients, params string[] files)
            : this(fixture, "{\"CurrentUser\":{\"Name\":\"Anna\",\"Type\":\"SMTP\",\"Address\":\"" + CurrentUser + "\"}," +
                "\"Contacts\":[" + contacts + "],\"Draft\":{\"Recipients\":[" + recipients + "]}}", files)
        {
        }

        public Mailbox(AddInFixture fixture, string json, string[] files)
        {
            Folder = System.IO.Path.Combine(fixture.ConfigFolder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Path = System.IO.Path.Combine(Folder, "mailbox.json");
            File.WriteAllText(Path, json);
            Application = new Outlook.Application(Path);
            foreach (var file in files)
            {
                var source = System.IO.Path.Combine(Folder, file);
                // The file must exist before Add, which reads its bytes at once; these adds come
                // before the ribbon's Load, so no AttachmentAdd handler attached there sees them.
                File.WriteAllText(source, "content of " + file);
                Draft.Attachments.Add(source);
            }
            // OpenRibbons creates every ribbon type of the assembly, and Single requires exactly
            // one; GetInspector returns the same Inspector on each call, so the ribbon's Context
            // is this draft's.
            Ribbon = (ComposeMailRibbon)fixture.Host.OpenRibbons(Draft.GetInspector).Single();
        }

        public string Folder { get; }

        public string Path { get; }

        public Outlook.Application Application { get; }

        public Outlook.MailItem Draft => Application.Draft;

        public ComposeMailRibbon Ribbon { get; }

        public static string Contact(string id, string address, string zipperPassword = null) =>
            "{\"EntryID\":\"" + id + "\",\"Email1AddressType\":\"SMTP\",\"Email1Address\":\"" + address + "\"" +
            (zipperPassword == null ? "" : ",\"UserProperties\":{\"ZipperPassword:" + CurrentUser + "\":" + JsonValue.Create(zipperPassword).ToJsonString() + "}") + "}";

        public const string ContactGroup = "{\"EntryID\":\"G1\",\"MessageClass\":\"IPM.DistList\"}";

        public static string Recipient(string address) => "{\"Name\":\"" + address + "\",\"Type\":\"SMTP\",\"Address\":\"" + address + "\"}";

        public Outlook.ContactItem ContactOf(string address) =>
            Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Cast<Outlook.ContactItem>().Single(c => c.Email1Address == address);

        /// <summary>
        /// The stored ZIP password of a contact, as it stands in the mailbox file.
        /// </summary>
        public string StoredProperty(string address) =>
            (string)JsonNode.Parse(File.ReadAllText(Path))["Contacts"].AsArray().Single(c => (string)c["Email1Address"] == address)["UserProperties"]?["ZipperPassword:" + CurrentUser];
    }

    /// <summary>
    /// Answers a modal dialog from within its message loop, as a user would.
    /// </summary>
    public static class Dialogs
    {
        /// <summary>
        /// Answers the next dialog of the type once it is shown, on top and ready.
        /// </summary>
        public static Timer Answer<TForm>(Action<TForm> answer, Func<TForm, bool> ready = null) where TForm : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Only the most recently opened visible form is checked; if it is of another type,
                // this tick does nothing.
                var form = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Visible) as TForm;
                if (form != null && (ready == null || ready(form)))
                {
                    // Disposed before answer runs, so the timer cannot tick again while the answer
                    // opens another modal loop.
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Waits for work that the add-in does on a pool thread.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for up to 20 seconds; Sleep blocks this thread, so the condition
            // must come true without its message loop.
            var until = DateTime.UtcNow.AddSeconds(20);
            while (DateTime.UtcNow < until)
            {
                try
                {
                    if (condition())
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                    // the file is being written
                }
                System.Threading.Thread.Sleep(50);
            }
            Assert.Fail("timed out");
        }

        public static T Find<T>(this Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Button.PerformClick raises Click only when the button can be selected, so a hidden or
        /// disabled button is not pressed.
        /// </summary>
        public static void Press(this Form form, string button) => form.Find<Button>(button).PerformClick();
    }
}
