/*
 * Stores and looks up zip passwords on Outlook contacts, each kept under the current Outlook
 * user's address. A password is encrypted with the current Crypto key and saved as a small JSON
 * record in a contact user property. Reading it back succeeds only while the record's key hash
 * matches the active key. Recipients are matched to contacts either through their own address
 * entry or by scanning the default Contacts folder for exactly one contact with the same SMTP or
 * resolved Exchange address. Scans report progress through ProgressEventArgs callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper.Zipper
{
    internal class OutlookContact
    {
        public const string ZipPasswordPropertyName = "ZipperPassword";

        /// <summary>
        /// Schema names of the binary entry-ID properties for a contact's three e-mail slots, read
        /// through PropertyAccessor in GetExchangeEmailEntryProperty.
        /// </summary>
        private const string Email1EntryIdPropertyAccessor = "http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80850102";
        private const string Email2EntryIdPropertyAccessor = "http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80950102";
        private const string Email3EntryIdPropertyAccessor = "http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80A50102";

        public static List<string> GetRecipientsZipPasswords(Outlook.MailItem mailItem, Action<ProgressEventArgs> progressHandler)
        {
            var currentUserEmail = GetCurrentUserEmail(mailItem.Application);
            var result = new List<string>();
            // Recipients is 1-based, hence i+1. Passwords are collected in recipient order, with
            // duplicates and empty values dropped. A recipient without exactly one matching
            // contact, or without a readable property, adds nothing.
            for(var i = 0; i < mailItem.Recipients.Count; i++)
            {
                var recipient = mailItem.Recipients[i+1];
                var contact = FindContact(mailItem.Application, recipient, p =>
                {
                    // Each recipient owns 100 progress units. With 3 recipients, the second one (i
                    // = 1) halfway through its scan reports Current 150 of Total 300. The lambda
                    // reads the loop variable i, which still holds the current index because
                    // FindContact invokes the callback before the iteration ends. A Total of 0
                    // counts as finished so nothing is divided by zero.
                    var recipientProgress = p.Total == 0 ? 1D : (double)p.Current / p.Total;
                    progressHandler?.Invoke(new ProgressEventArgs { Total = mailItem.Recipients.Count * 100, Current = i * 100 +(int)(recipientProgress * 100D) });
                });

                if (contact == null)
                {
                    continue;
                }
                
                var zipPasswordProperty = contact.UserProperties.FindForUser(currentUserEmail, ZipPasswordPropertyName);
                if (zipPasswordProperty == null)
                {
                    continue;
                }

                string zipPassword = AddressbookPassword.DecryptPasswordFromJson(zipPasswordProperty.Value);

                if (!string.IsNullOrEmpty(zipPassword) && !result.Contains(zipPassword))
                {
                    result.Add(zipPassword);
                }
            }

            // Forces a final full report even when FindContact returned without reporting
            // anything, for example for a recipient with no SMTP address.
            progressHandler?.Invoke(new ProgressEventArgs { Total = mailItem.Recipients.Count * 100, Current = mailItem.Recipients.Count * 100 });

            return result;
        }

        public static void SetRecipientsZipPasswords(Outlook.MailItem mailItem, string zipPassword)
        {
            // Writes the same password on every recipient that maps to exactly one contact, or
            // removes it when the password is null. Other recipients are skipped without notice.
            for (var i = 0; i < mailItem.Recipients.Count; i++)
            {
                var recipient = mailItem.Recipients[i + 1];
                var contact = FindContact(mailItem.Application, recipient, null);
                if (contact == null)
                {
                    continue;
                }

                SetContactZipPassword(contact, zipPassword);
            }
        }

        public static void SetContactZipPassword(Outlook.ContactItem contact, string zipPassword)
        {
            var currentUserEmail = GetCurrentUserEmail(contact.Application);

            // Only null removes the password. An empty string reaches Encrypt, which returns null,
            // so the stored record carries a null password that reads back as null.
            if (zipPassword == null)
            {
                // remove password
                contact.UserProperties.RemoveForUser(currentUserEmail, ZipPasswordPropertyName);
                contact.Save();
                return;
            }

            // check if password needs to be updated
            var zipPasswordProperty = contact.UserProperties.FindForUser(currentUserEmail, ZipPasswordPropertyName) 
                ?? contact.UserProperties.AddForUser(currentUserEmail, ZipPasswordPropertyName);

            // The record also carries the current key hash and a LastUsed time of now.
            zipPasswordProperty.Value = AddressbookPassword.EncryptToJson(zipPassword);
            contact.Save();
        }

        /// <summary>
        /// Returns one entry per contact that has a usable address and a password property, holding
        /// the address, the owner, the decrypted password and the contact. It returns null rather
        /// than an empty list when no Contacts folder is reachable.
        /// </summary>
        public static List<KeyValuePair<string, Tuple<string, string, Outlook.ContactItem>>> LoadAllPasswords(Outlook.Application application, bool allUsers, Action<ProgressEventArgs> progressHandler)
        {
            var currentUserEmail = GetCurrentUserEmail(application);

            // prepare contacts list
            var explorer = application.ActiveExplorer();
            // Prefers the active explorer's session and falls back to the application's session
            // when no explorer is open.
            var contactsFolder = (explorer?.Session ?? application.Session)?.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            var contacts = contactsFolder?.Items;
            if (contacts == null)
            {
                if (progressHandler != null)
                {
                    progressHandler(new ProgressEventArgs { Total = 0, Current = 0 });
                }

                return null;
            }

            // process all contacts; several may share an address, and contact groups are skipped
            var result = new List<KeyValuePair<string, Tuple<string, string, Outlook.ContactItem>>>();
            var j = 0;
            foreach (Outlook.ContactItem contact in contacts.OfType<Outlook.ContactItem>())
            {
                if (progressHandler != null)
                {
                    // contacts.Count includes the items that OfType skips, so Current can stop
                    // short of Total until the final report at the end.
                    progressHandler(new ProgressEventArgs { Total = contacts.Count, Current = j++ });
                }

                // find SMTP email address
                var emailList = new List<string>();
                // Slots are tried in order: SMTP slots 1–3 first, then Exchange slots 1–3 resolved
                // to a primary SMTP address. The first hit becomes the contact's address and later
                // slots are not examined.
                if (contact.Email1AddressType.EqualIgnoreCase("smtp") && !string.IsNullOrWhiteSpace(contact.Email1Address))
                {
                    emailList.Add(contact.Email1Address);
                }

                if ((emailList.Count == 0) && contact.Email2AddressType.EqualIgnoreCase("smtp") && !string.IsNullOrWhiteSpace(contact.Email2Address))
                {
                    emailList.Add(contact.Email2Address);
                }

                if ((emailList.Count == 0) && contact.Email3AddressType.EqualIgnoreCase("smtp") && !string.IsNullOrWhiteSpace(contact.Email3Address))
                {
                    emailList.Add(contact.Email3Address);
                }

                // maybe the address is from Exchange server?
                if ((emailList.Count == 0) && contact.Email1AddressType.EqualIgnoreCase("EX"))
                {
                    var email = GetExchangeEmailEntryProperty(contact, Email1EntryIdPropertyAccessor);
                    if (!string.IsNullOrWhiteSpace(email))
                    {
                        emailList.Add(email);
                    }
                }

                if ((emailList.Count == 0) && contact.Email2AddressType.EqualIgnoreCase("EX"))
                {
                    var email = GetExchangeEmailEntryProperty(contact, Email2EntryIdPropertyAccessor);
                    if (!string.IsNullOrWhiteSpace(email))
                    {
                        emailList.Add(email);
                    }
                }

                if ((emailList.Count == 0) && contact.Email3AddressType.EqualIgnoreCase("EX"))
                {
                    var email = GetExchangeEmailEntryProperty(contact, Email3EntryIdPropertyAccessor);
                    if (!string.IsNullOrWhiteSpace(email))
                    {
                        emailList.Add(email);
                    }
                }

                // only select contacts with valid email address
                var contactEmail = emailList.FirstOrDefault();
                if (string.IsNullOrWhiteSpace(contactEmail))
                {
                    continue;
                }

                // find ZipPassword: with all users the first one, else the current user's
                var (owner, zipPasswordProperty) = allUsers
                    ? contact.UserProperties.FindForAllUser(ZipPasswordPropertyName)
                    : (currentUserEmail, contact.UserProperties.FindForUser(currentUserEmail, ZipPasswordPropertyName));

                // only select contacts with a zip password set
                if (zipPasswordProperty == null)
                {
                    continue;
                }

                // store entry
                string zipPassword = AddressbookPassword.DecryptPasswordFromJson(zipPasswordProperty.Value);
                // The entry is added even when decryption fails under another key, so the password
                // can be null while the owner and contact are still listed.
                result.Add(new KeyValuePair<string, Tuple<string, string, Outlook.ContactItem>>(contactEmail, new Tuple<string, string, Outlook.ContactItem>(owner, zipPassword, contact)));
            }

            if (progressHandler != null)
            {
                // The final report sets Current to Total however many items were skipped.
                progressHandler(new ProgressEventArgs { Total = contacts.Count, Current = contacts.Count });
            }

            return result;
        }

        public class ProgressEventArgs : EventArgs
        {
            public int Total { get; set; }
            public int Current { get; set; }
        }

        public class AddressbookPassword
        {
            /// <summary>
            /// The record serializes as V, P, H and U. LastUsed itself is ignored and travels only
            /// through U as Unix seconds, so sub-second precision is lost on a round trip.
            /// </summary>
            [JsonPropertyName("V")] public string Version { get; set; } = "1";
            [JsonPropertyName("P")] public string Password { get; set; }
            [JsonPropertyName("H")] public string Hash { get; set; }
            [JsonPropertyName("U")] public long LastUsedUnixTimeSeconds { get { return LastUsed.ToUnixTimeSeconds(); } set { LastUsed = DateTimeOffset.FromUnixTimeSeconds(value); } }

            [JsonIgnore]
            public DateTimeOffset LastUsed { get; set; }

            public string ToJsonString()
            {
                return System.Text.Json.JsonSerializer.Serialize(this);
            }

            public static string EncryptToJson(string value)
            {
                // P holds the Crypto token and H the hash identifying the key used, which
                // DecryptPasswordFromJson later compares.
                var data = new AddressbookPassword
                {
                    Version = "1",
                    Password = Settings.Instance.Crypto.Encrypt(value),
                    Hash = Settings.Instance.Crypto.AddressbookPasswordHashBase64,
                    LastUsed = DateTimeOffset.UtcNow
                };

                return data.ToJsonString();
            }

            public static string DecryptPasswordFromJson(string json)
            {
                try
                {
                    var data = FromJson(json);
                    // A record written under another key (a different H) is not decrypted and
                    // yields null. Malformed JSON, a null string or a literal "null" record throw,
                    // and the catch turns them into null the same way.
                    if (data.Hash == Settings.Instance.Crypto.AddressbookPasswordHashBase64)
                    {
                        return Settings.Instance.Crypto.Decrypt(data.Password);
                    }
                }
                catch
                {
                }

                // if decryption fails, we can't access or override the password
                return null;
            }

            public static AddressbookPassword FromJson(string json)
            {
                return System.Text.Json.JsonSerializer.Deserialize<AddressbookPassword>(json);
            }
        }

        /// <summary>
        /// Returns a contact only when the recipient's address entry links to one directly, or when
        /// exactly one contact in the default Contacts folder matches its SMTP address. Zero or
        /// several matches give null.
        /// </summary>
        private static Outlook.ContactItem FindContact(Outlook.Application application, Outlook.Recipient recipient, Action<ProgressEventArgs> progressHandler)
        {
            // simple case - the contact is already bound to the recipient
            var contact = recipient.AddressEntry.GetContact();
            if (contact != null)
            {
                if (progressHandler != null)
                {
                    progressHandler(new ProgressEventArgs { Total = 1, Current = 1 });
                }

                return contact;
            }

            // hard way - check all known contacts
            var explorer = application.ActiveExplorer();
            var contactsFolder = (explorer?.Session ?? application.Session)?.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            var contacts = contactsFolder?.Items;
            if (contacts == null)
            {
                return null;
            }

            // Only SMTP recipients can be matched by the scan, so an Exchange recipient not bound
            // to a contact returns null here.
            var email = recipient.AddressEntry.Type.EqualIgnoreCase("smtp") && !string.IsNullOrEmpty(recipient.AddressEntry.Address)
                ? recipient.AddressEntry.Address
                : null;

            if (string.IsNullOrEmpty(email))
            {
                return null; // we don't know the email address of the recipient, so we can't find the password
            }

            var matchingContacts = new List<Outlook.ContactItem>();

            var j = 0;
            foreach (Outlook.ContactItem c in contacts.OfType<Outlook.ContactItem>())
            {
                if (progressHandler != null)
                {
                    progressHandler(new ProgressEventArgs { Total = contacts.Count, Current = j++ });
                }

                // The else-if chain adds each contact at most once, so a contact with two matching
                // slots still counts as a single match.
                if (c.Email1AddressType.EqualIgnoreCase("smtp") && c.Email1Address.EqualIgnoreCase(email))
                {
                    matchingContacts.Add(c);
                }
                else if (c.Email2AddressType.EqualIgnoreCase("smtp") && c.Email2Address.EqualIgnoreCase(email))
                {
                    matchingContacts.Add(c);
                }
                else if (c.Email3AddressType.EqualIgnoreCase("smtp") && c.Email3Address.EqualIgnoreCase(email))
                {
                    matchingContacts.Add(c);
                }
                else if (c.Email1AddressType.EqualIgnoreCase("EX") && GetExchangeEmailEntryProperty(c, Email1EntryIdPropertyAccessor).EqualIgnoreCase(email))
                {
                    matchingContacts.Add(c);
                }
                else if (c.Email2AddressType.EqualIgnoreCase("EX") && GetExchangeEmailEntryProperty(c, Email2EntryIdPropertyAccessor).EqualIgnoreCase(email))
                {
                    matchingContacts.Add(c);
                }
                else if (c.Email3AddressType.EqualIgnoreCase("EX") && GetExchangeEmailEntryProperty(c, Email3EntryIdPropertyAccessor).EqualIgnoreCase(email))
                {
                    matchingContacts.Add(c);
                }
            }

            if (progressHandler != null)
            {
                progressHandler(new ProgressEventArgs { Total = contacts.Count, Current = contacts.Count });
            }

            if (matchingContacts.Count != 1)
            {
                // either unknown or not unique
                return null;
            }

            return matchingContacts[0];
        }

        private static string GetExchangeEmailEntryProperty(Outlook.ContactItem contactItem, string schemaName)
        {
            try
            {
                var pa = contactItem.PropertyAccessor;
                var dynamicProperty = pa.GetProperty(schemaName);
                // The binary entry ID is converted to the hex string that GetRecipientFromID
                // expects.
                var entryIdString = pa.BinaryToString(dynamicProperty);
                var recipient = contactItem.Application.Session.GetRecipientFromID(entryIdString);
                if (recipient == null)
                {
                    return null;
                }

                if (!recipient.Resolve())
                {
                    return null;
                }

                var user = recipient.AddressEntry.GetExchangeUser();
                // If the entry is not an Exchange user, GetExchangeUser returns null and the
                // dereference throws. The catch turns that into null, like every other failure.
                return user.PrimarySmtpAddress;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Supplies the address used as the owner key for the per-user password property. For an
        /// Exchange account this is the primary SMTP address, otherwise the entry's Address.
        /// </summary>
        private static string GetCurrentUserEmail(Outlook.Application application)
        {
            var addressEntry = application.Session.CurrentUser.AddressEntry;
            return addressEntry.Type.EqualIgnoreCase("EX") 
                ? addressEntry.GetExchangeUser().PrimarySmtpAddress 
                : addressEntry.Address;
        }
    }
}
