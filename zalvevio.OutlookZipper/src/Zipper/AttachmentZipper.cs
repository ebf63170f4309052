/*
 * Packs all attachments of an Outlook mail into a single zip archive, with a password when one is
 * given, and puts that archive in place of the original attachments. ZipAndReplaceAttachments
 * creates a unique temporary folder. ZipAttachments saves each attachment there and builds the
 * archive beside the saved files. The caller then removes the old attachments and attaches the
 * archive. The folder is deleted in the finally block, so it is removed even when a step throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper.Zipper
{
    class AttachmentZipper
    {
        public static void ZipAndReplaceAttachments(Outlook.MailItem mailItem, string zipFilename, string password)
        {
            if ((mailItem?.Attachments == null) || (mailItem.Attachments.Count == 0))
            {
                return;
            }

            // Any extension is replaced by .zip: "Report.docx" becomes "Report.zip" and "a.tar.gz"
            // becomes "a.tar.zip".
            zipFilename = Path.GetFileNameWithoutExtension(zipFilename) + ".zip";
            var tempFolder = Path.Combine(Path.GetTempPath(), "zipper." + Guid.NewGuid().ToString());
            Directory.CreateDirectory(tempFolder);

            try
            {
                var zipPath = ZipAttachments(mailItem, tempFolder, zipFilename, password);

                // Outlook collections are 1-based and renumber after a removal, so removing index
                // 1 until the count reaches zero clears every attachment.
                while(mailItem.Attachments.Count > 0)
                {
                    mailItem.Attachments.Remove(1);
                }

                mailItem.Attachments.Add(zipPath, Type: Outlook.OlAttachmentType.olByValue, Position: 1, DisplayName: zipFilename);
            }
            finally
            {
                Directory.Delete(tempFolder, true);
            }
        }

        private static string ZipAttachments(Outlook.MailItem mailItem, string tempFolder, string zipFilename, string password)
        {
            var zipPath = Path.Combine(tempFolder, zipFilename);
            using (var file = File.Create(zipPath))
            {
                using (var zip = ZipFile.Create(file))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zip.Password = password;
                    }

                    zip.BeginUpdate();
                    // a name taken by an earlier attachment gets a number, as "scan (2).pdf"
                    var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    for (var i = 1; i <= mailItem.Attachments.Count; i++)
                    {
                        var attachment = mailItem.Attachments[i];
                        var name = Path.GetFileName(attachment.FileName);
                        // Trace with "scan.pdf", "scan.pdf", "SCAN.pdf". The third name collides
                        // as "SCAN.pdf" and again as "SCAN (2).pdf" under the case-insensitive
                        // set, so it becomes "SCAN (3).pdf".
                        for (var n = 2; !names.Add(name); n++)
                        {
                            name = Path.GetFileNameWithoutExtension(attachment.FileName) + " (" + n + ")" + Path.GetExtension(attachment.FileName);
                        }
                        // Files on disk are named by index, so two attachments with the same name
                        // never overwrite each other. Only the entry name inside the archive keeps
                        // the original name.
                        var path = Path.Combine(tempFolder, "attachment" + i);
                        attachment.SaveAsFile(path);
                        zip.Add(path, name);
                    }
                    zip.CommitUpdate();
                    zip.Close();
                }
                file.Flush();
            }

            return zipPath;
        }
    }
}
