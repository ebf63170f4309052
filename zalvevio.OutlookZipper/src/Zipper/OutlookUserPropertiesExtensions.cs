/*
 * Keeps per-user text values in Outlook user properties named name:user, so one setting name can
 * hold a separate entry for each user. AddForUser builds that name. FindForUser and RemoveForUser
 * look up the entry for one user. FindForAllUser takes the first entry under the name, whatever
 * its user.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper.Zipper
{
    public static class OutlookUserPropertiesExtensions
    {
        public static Outlook.UserProperty FindForUser(this Outlook.UserProperties userProperties, string user, string name)
        {
            if (userProperties == null)
                return null;

            foreach (Outlook.UserProperty prop in userProperties)
            {
                // The name before the first colon must match exactly, case-sensitive; the user part
                // is compared ignoring case.
                if (prop.Name.StartsWith(name + ":"))
                {
                    // Splitting at the first colon only keeps any further colons in the user part,
                    // so "pw:a:b" yields user "a:b".
                    string[] parts = prop.Name.Split(new char[] { ':' }, 2);
                    if (parts.Length == 2 && parts[1].EqualIgnoreCase(user))
                        return prop;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first property with the name and a colon, or (null, null) when there is
        /// none.
        /// </summary>
        public static (string user, Outlook.UserProperty prop) FindForAllUser(this Outlook.UserProperties userProperties, string name)
        {
            if (userProperties == null)
                return (null, null);

            foreach (Outlook.UserProperty prop in userProperties)
            {
                if (prop.Name.StartsWith(name + ":"))
                {
                    string[] parts = prop.Name.Split(new char[] { ':' }, 2);
                    if (parts.Length == 2)
                        return (parts[1], prop);
                }
            }

            return (null, null);
        }

        public static Outlook.UserProperty AddForUser(this Outlook.UserProperties userProperties, string user, string name)
        {
            // No lookup is made here, so checking whether an entry for the same user already
            // exists is left to the caller.
            return userProperties.Add(name + ":" + user, Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing);
        }

        public static void RemoveForUser(this Outlook.UserProperties userProperties, string user, string name)
        {
            if (userProperties == null)
                return;

            // Outlook collections are indexed from 1, so i tracks the position of prop as the loop
            // advances; it must be incremented for every property, matching or not.
            int i = 1;
            foreach (Outlook.UserProperty prop in userProperties)
            {
                if (prop.Name.StartsWith(name + ":"))
                {
                    string[] parts = prop.Name.Split(new char[] { ':' }, 2);
                    if (parts.Length == 2 && parts[1].EqualIgnoreCase(user))
                    {
                        userProperties.Remove(i);
                        // Leaving at once after Remove stops the enumeration of a collection that
                        // has just changed; only the first matching entry is removed.
                        break;
                    }
                }

                i++;
            }
        }
    }
}
