// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which only Outlook on
// Windows provides. The mailbox is a JSON file: the current user, the contacts, the Exchange
// directory and the draft's recipients (a contact with "MessageClass": "IPM.DistList" is a
// contact group). Objects are views on that file's nodes, and
// ContactItem.Save writes it back. Only the members that the add-in and the stand-in host call
// are here; where Outlook hands out dynamic, so does this.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderContacts = 10 }

    public enum OlAttachmentType { olByValue = 1 }

    public enum OlUserPropertyType { olText = 1 }

    public delegate void ItemEvents_10_AttachmentAddEventHandler(Attachment Attachment);

    public delegate void ItemEvents_10_AttachmentRemoveEventHandler(Attachment Attachment);

    /// <summary>
    /// The session of one mailbox file, with the draft that the compose window shows.
    /// </summary>
    public class Application
    {
        private readonly string mailboxPath;
        private readonly JsonNode mailbox;
        private readonly Explorer explorer;

        public Application(string mailboxPath)
        {
            this.mailboxPath = mailboxPath;
            mailbox = JsonNode.Parse(File.ReadAllText(mailboxPath));
            Session = new NameSpace(this, mailbox);
            explorer = (bool?)mailbox["Explorer"] == false ? null : new Explorer(Session);
            Draft = new MailItem(this);
            foreach (var recipient in mailbox["Draft"]["Recipients"].AsArray())
            {
                Draft.Recipients.Add(new Recipient(new AddressEntry(Session, recipient)));
            }
        }

        public NameSpace Session { get; }

        public MailItem Draft { get; }

        /// <summary>
        /// Null for a mailbox with "Explorer": false, as when Outlook was started for a compose
        /// window alone.
        /// </summary>
        public Explorer ActiveExplorer() => explorer;

        internal void SaveMailbox()
        {
            File.WriteAllText(mailboxPath, mailbox.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public class NameSpace
    {
        private readonly JsonNode mailbox;
        private readonly MAPIFolder contacts;

        internal NameSpace(Application application, JsonNode mailbox)
        {
            this.mailbox = mailbox;
            contacts = new MAPIFolder(new Items(mailbox["Contacts"].AsArray()
                .Select(c => (string)c["MessageClass"] == "IPM.DistList" ? new DistListItem() : (object)new ContactItem(application, c.AsObject())).ToList()));
            CurrentUser = new Recipient(new AddressEntry(this, mailbox["CurrentUser"]));
        }

        public Recipient CurrentUser { get; }

        /// <summary>
        /// Contacts is the only default folder that a mailbox file holds.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => contacts;

        /// <summary>
        /// Finds an entry of the Exchange directory by its entry id, or null.
        /// </summary>
        public Recipient GetRecipientFromID(string EntryID)
        {
            var entry = DirectoryEntry("EntryID", EntryID);
            return entry == null ? null : new Recipient(new AddressEntry(this, entry));
        }

        internal JsonNode DirectoryEntry(string key, string value) =>
            mailbox["Directory"]?.AsArray().FirstOrDefault(e => string.Equals((string)e[key], value, StringComparison.OrdinalIgnoreCase));

        internal IEnumerable<ContactItem> Contacts => contacts.Items.OfType<ContactItem>();
    }

    public class Explorer
    {
        internal Explorer(NameSpace session) => Session = session;

        public NameSpace Session { get; }
    }

    public class Inspector
    {
        internal Inspector(MailItem item)
        {
            CurrentItem = item;
            Application = item.Application;
        }

        public dynamic CurrentItem { get; }

        public Application Application { get; }
    }

    public class MAPIFolder
    {
        internal MAPIFolder(Items items) => Items = items;

        public Items Items { get; }
    }

    public class Items : IEnumerable
    {
        private readonly List<object> items;

        internal Items(List<object> items) => this.items = items;

        public int Count => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class MailItem
    {
        private Inspector inspector;

        internal MailItem(Application application)
        {
            Application = application;
            Attachments = new Attachments(this);
        }

        public event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd;

        public event ItemEvents_10_AttachmentRemoveEventHandler AttachmentRemove;

        public Application Application { get; }

        public Attachments Attachments { get; }

        public Recipients Recipients { get; } = new Recipients();

        public Inspector GetInspector => inspector ?? (inspector = new Inspector(this));

        internal void OnAttachmentAdd(Attachment attachment) => AttachmentAdd?.Invoke(attachment);

        internal void OnAttachmentRemove(Attachment attachment) => AttachmentRemove?.Invoke(attachment);
    }

    /// <summary>
    /// Attachments of a mail; indexes start at 1 as in Outlook.
    /// </summary>
    public class Attachments
    {
        private readonly MailItem mailItem;
        private readonly List<Attachment> attachments = new List<Attachment>();

        internal Attachments(MailItem mailItem) => this.mailItem = mailItem;

        public int Count => attachments.Count;

        public Attachment this[int Index] => attachments[Index - 1];

        /// <summary>
        /// Attaches a copy of the file; Position places an attachment in a rich-text body and has
        /// no effect on the order here.
        /// </summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            var attachment = new Attachment((string)Source, (string)DisplayName);
            attachments.Add(attachment);
            mailItem.OnAttachmentAdd(attachment);
            return attachment;
        }

        public void Remove(int Index)
        {
            var attachment = this[Index];
            attachments.Remove(attachment);
            mailItem.OnAttachmentRemove(attachment);
        }
    }

    public class Attachment
    {
        private readonly byte[] content;

        internal Attachment(string source, string displayName)
        {
            content = File.ReadAllBytes(source);
            FileName = System.IO.Path.GetFileName(source);
            DisplayName = displayName ?? FileName;
        }

        public string FileName { get; }

        public string DisplayName { get; }

        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, content);
    }

    public class Recipients
    {
        private readonly List<Recipient> recipients = new List<Recipient>();

        public int Count => recipients.Count;

        public Recipient this[int Index] => recipients[Index - 1];

        internal void Add(Recipient recipient) => recipients.Add(recipient);
    }

    public class Recipient
    {
        internal Recipient(AddressEntry addressEntry) => AddressEntry = addressEntry;

        public AddressEntry AddressEntry { get; }

        public string Name => AddressEntry.Name;

        /// <summary>
        /// A recipient resolves when its entry has an address.
        /// </summary>
        public bool Resolve() => !string.IsNullOrEmpty(AddressEntry.Address);
    }

    /// <summary>
    /// An address: SMTP, or EX with the Exchange directory's X.500 address (an entry without a Type
    /// is one of the directory's). One picked from the contacts carries that contact's EntryID as
    /// ContactEntryID.
    /// </summary>
    public class AddressEntry
    {
        private readonly NameSpace session;
        private readonly JsonNode entry;

        internal AddressEntry(NameSpace session, JsonNode entry)
        {
            this.session = session;
            this.entry = entry;
        }

        public string Name => (string)entry["Name"];

        public string Address => (string)entry["Address"];

        public string Type => (string)entry["Type"] ?? "EX";

        public ContactItem GetContact()
        {
            var contactEntryId = (string)entry["ContactEntryID"];
            return contactEntryId == null ? null : session.Contacts.FirstOrDefault(c => c.EntryID == contactEntryId);
        }

        /// <summary>
        /// The Exchange user of an EX address, or null for any other.
        /// </summary>
        public ExchangeUser GetExchangeUser()
        {
            var user = Type == "EX" ? session.DirectoryEntry("Address", Address) : null;
            return user == null ? null : new ExchangeUser((string)user["PrimarySmtpAddress"]);
        }
    }

    public class ExchangeUser
    {
        internal ExchangeUser(string primarySmtpAddress) => PrimarySmtpAddress = primarySmtpAddress;

        public string PrimarySmtpAddress { get; }
    }

    public class ContactItem
    {
        private readonly JsonObject contact;

        internal ContactItem(Application application, JsonObject contact)
        {
            Application = application;
            this.contact = contact;
            UserProperties = new UserProperties(Node("UserProperties"));
            PropertyAccessor = new PropertyAccessor(Node("Properties"));
        }

        public Application Application { get; }

        public string EntryID => (string)contact["EntryID"];

        public string Email1Address => (string)contact["Email1Address"];

        public string Email1AddressType => (string)contact["Email1AddressType"];

        public string Email2Address => (string)contact["Email2Address"];

        public string Email2AddressType => (string)contact["Email2AddressType"];

        public string Email3Address => (string)contact["Email3Address"];

        public string Email3AddressType => (string)contact["Email3AddressType"];

        public UserProperties UserProperties { get; }

        public PropertyAccessor PropertyAccessor { get; }

        public void Save() => Application.SaveMailbox();

        private JsonObject Node(string name) => (contact[name] ?? (contact[name] = new JsonObject())).AsObject();
    }

    /// <summary>
    /// A contact group in the contacts folder; the add-in reads nothing of it.
    /// </summary>
    public class DistListItem
    {
    }

    /// <summary>
    /// The user properties of a contact, by name; Remove takes a 1-based index.
    /// </summary>
    public class UserProperties : IEnumerable
    {
        private readonly JsonObject properties;

        internal UserProperties(JsonObject properties) => this.properties = properties;

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
        {
            properties[Name] = string.Empty;
            return new UserProperty(properties, Name);
        }

        public void Remove(int Index) => properties.Remove(properties.ElementAt(Index - 1).Key);

        public IEnumerator GetEnumerator() => properties.Select(p => new UserProperty(properties, p.Key)).ToList().GetEnumerator();
    }

    public class UserProperty
    {
        private readonly JsonObject properties;

        internal UserProperty(JsonObject properties, string name)
        {
            this.properties = properties;
            Name = name;
        }

        public string Name { get; }

        public dynamic Value
        {
            get => (string)properties[Name];
            set => properties[Name] = (string)value;
        }
    }

    /// <summary>
    /// MAPI properties of a contact by schema name; binary values are kept as hexadecimal text.
    /// </summary>
    public class PropertyAccessor
    {
        private readonly JsonObject properties;

        internal PropertyAccessor(JsonObject properties) => this.properties = properties;

        public dynamic GetProperty(string SchemaName)
        {
            var hex = (string)properties[SchemaName] ?? throw new ArgumentException("The property " + SchemaName + " is not set.");
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        public string BinaryToString(object Value) => BitConverter.ToString((byte[])Value).Replace("-", string.Empty);
    }
}
