// Stand-in host: the compose window that Outlook shows for a draft, with the add-in's ribbon
// buttons, each enabled exactly when its ribbon button is.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;

namespace OutlookHost
{
    /// <summary>
    /// Only the RibbonButton items of each group get a control in this stub; other kinds of ribbon
    /// control, which Outlook would draw, are left out.
    /// </summary>
    public class ComposeWindow : Form
    {
        private readonly MailItem draft;
        private readonly ListBox attachments = new ListBox { Dock = DockStyle.Fill };

        public ComposeWindow(MailItem draft, IEnumerable<RibbonBase> ribbons)
        {
            this.draft = draft;
            Text = "Compose mail";
            ClientSize = new Size(720, 300);
            var ribbonPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) };
            foreach (var tab in ribbons.SelectMany(r => r.Tabs))
            {
                ribbonPanel.Controls.Add(new Label { Text = tab.Label, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 9, 12, 3) });
                foreach (var group in tab.Groups)
                {
                    ribbonPanel.Controls.Add(new Label { Text = group.Label + ":", AutoSize = true, Margin = new Padding(12, 9, 3, 3) });
                    foreach (var button in group.Items.OfType<RibbonButton>())
                    {
                        ribbonPanel.Controls.Add(CreateButton(button));
                    }
                }
            }

            var to = string.Join("; ", Enumerable.Range(1, draft.Recipients.Count).Select(i => draft.Recipients[i].Name + " <" + draft.Recipients[i].AddressEntry.Address + ">"));
            Controls.Add(attachments);
            Controls.Add(new Label { Text = "Attachments:", Dock = DockStyle.Top, Padding = new Padding(3, 6, 3, 0) });
            Controls.Add(new Label { Text = "To: " + to, Dock = DockStyle.Top, Padding = new Padding(3, 6, 3, 0) });
            Controls.Add(ribbonPanel);

            draft.AttachmentAdd += attachment => ShowAttachments();
            draft.AttachmentRemove += attachment => ShowAttachments();
            ShowAttachments();
        }

        private Button CreateButton(RibbonButton ribbonButton)
        {
            var button = new Button { Text = ribbonButton.Label, AutoSize = true, Enabled = ribbonButton.Enabled };
            ribbonButton.EnabledChanged += (sender, e) => button.Enabled = ribbonButton.Enabled;
            button.Click += (sender, e) =>
            {
                try
                {
                    ribbonButton.PerformClick();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ribbonButton.Label);
                }
            };
            return button;
        }

        private void ShowAttachments()
        {
            attachments.Items.Clear();
            for (var i = 1; i <= draft.Attachments.Count; i++)
            {
                attachments.Items.Add(draft.Attachments[i].DisplayName);
            }
        }
    }
}
