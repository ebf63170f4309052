// Stand-in host that plays Outlook: OutlookHost.exe <mailbox.json> [files to attach...]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: OutlookHost.exe <mailbox.json> [files to attach...]");
                return 2;
            }

            var mailboxPath = Path.GetFullPath(args[0]);
            var application = new Outlook.Application(mailboxPath);
            var draft = application.Draft;
            foreach (var file in args.Skip(1))
            {
                draft.Attachments.Add(file);
            }

            // This stub loads one add-in by a fixed assembly name, whereas Outlook loads each
            // add-in registered for it.
            var host = new AddInHost(Assembly.Load("zalvevio.OutlookZipper"));
            host.Start();
            var ribbons = host.OpenRibbons(draft.GetInspector);
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new ComposeWindow(draft, ribbons));
            host.Close(ribbons);

            // The draft is "sent": its attachments go to the outbox beside the mailbox file.
            var outbox = Path.Combine(Path.GetDirectoryName(mailboxPath), "outbox");
            Directory.CreateDirectory(outbox);
            for (var i = 1; i <= draft.Attachments.Count; i++)
            {
                var attachment = draft.Attachments[i];
                attachment.SaveAsFile(Path.Combine(outbox, attachment.FileName));
                Console.WriteLine("outbox: " + Path.Combine(outbox, attachment.FileName));
            }
            return 0;
        }
    }
}
