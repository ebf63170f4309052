/*
 * Runs the compose-window ribbon: it follows the mail's attachments so the zip button is enabled
 * only when a license is valid and attachments exist, and it opens the zip, licensing, password
 * and settings dialogs. The zip click reads the current settings into the dialog, zips and
 * replaces the attachments, then may store the password for the recipients on a pool thread.
 * Changing the user password in settings runs UpdateUserPassword inside a progress dialog. That
 * method re-encrypts each stored zip password, and BuildZipFilename cleans the chosen archive
 * name.
 */
using zalvevio.OutlookZipper.Forms;
using zalvevio.OutlookZipper.Properties;
using zalvevio.OutlookZipper.Zipper;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MSOutlook = Microsoft.Office.Interop.Outlook;

namespace zalvevio.OutlookZipper
{
  public partial class ComposeMailRibbon
  {
    /// <summary>
    /// Fires when an attachment is added or removed.
    /// </summary>
    private void MailItem_AttachmentChanged(Microsoft.Office.Interop.Outlook.Attachment attachment)
    {
      // Both adding and removing an attachment can change whether the zip button may be enabled,
      // so the state is recomputed.
      this.ValidateLicense();
    }

    /// <summary>
    /// Validate the licens status and update the controls state accordingly.
    /// </summary>
    private void ValidateLicense()
    {
      var inspector = this.Context as MSOutlook.Inspector;
      // Any context that is not an inspector showing a mail item falls to the else branch and
      // disables the button.
      if (inspector?.CurrentItem is MSOutlook.MailItem mi)
      {
        // Both a valid license and at least one attachment are needed; a valid license with zero
        // attachments still disables the button.
        this.buttonZipAttachments.Enabled = Zipper.Licensing.Instance.LicenseKeyValid && mi.Attachments.Count > 0;
      }
      else
      {
        this.buttonZipAttachments.Enabled = false;
      }
    }

    #region Event-Handler

    /// <summary>
    /// Follow the attachments of the mail being composed and set the initial button state.
    /// </summary>
    private void ComposeMailRibbon_Load(object sender, RibbonUIEventArgs e)
    {
      if ((this.Context as MSOutlook.Inspector)?.CurrentItem is MSOutlook.MailItem mi)
      {
        // The same handler serves both events and is detached in ComposeMailRibbon_Close, so these
        // two subscriptions and the two removals there must stay paired.
        mi.AttachmentAdd += this.MailItem_AttachmentChanged;
        mi.AttachmentRemove += this.MailItem_AttachmentChanged;
      }
      // Runs even when no mail item was found, so the button starts disabled in that case.
      this.ValidateLicense();
    }

    /// <summary>
    /// Stop following the attachments when the compose window closes.
    /// </summary>
    private void ComposeMailRibbon_Close(object sender, EventArgs e)
    {
      if ((this.Context as MSOutlook.Inspector)?.CurrentItem is MSOutlook.MailItem mi)
      {
        mi.AttachmentAdd -= this.MailItem_AttachmentChanged;
        mi.AttachmentRemove -= this.MailItem_AttachmentChanged;
      }
    }

    /// <summary>
    /// Handle the 'Create Zip' button click event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event argument.</param>
    private void buttonZipAttachments_Click(object sender, RibbonControlEventArgs e)
    {
      MSOutlook.Inspector inspector = e.Control.Context;
      var windowHandle = WindowHandle.Create(inspector);

      string zipPassword;
      string zipFilename;
      bool isPasswordStorable;
      var mailItem = inspector?.CurrentItem as MSOutlook.MailItem;
      // With no mail item the null-conditional yields null, the comparison is false and the
      // license check is skipped; exactly one attachment also passes without the multiple-files
      // feature.
      if (mailItem?.Attachments.Count > 1 && !Zipper.Licensing.Instance.FeatureMultipleFiles)
      {
        var title = Resources.FeatureNotLicensedTitle;
        var message = string.Format(Resources.FeatureMultipleFilesNotLicensed, Zipper.Licensing.Instance.Edition);
        using (var dlgInformation = new MessageDialog(title, message))
        {
          dlgInformation.ShowDialog(windowHandle);
        }
        return;
      }

      using (var dlgZip = new CreateZipAttachmentDialog(mailItem))
      {
        // The dialog opens with the persisted settings as defaults; the user's choices apply only
        // to this one zip and are not written back.
        dlgZip.StorePassword = Zipper.Settings.Instance.StorePasswords;
        dlgZip.UseNoPassword = Zipper.Settings.Instance.NoPassword;
        dlgZip.AutoLoadPasswords = Zipper.Settings.Instance.AutoLoadPasswords;
        dlgZip.ZipFilename = Zipper.Settings.Instance.ZipFilename;
        if (dlgZip.ShowDialog(windowHandle) != DialogResult.OK)
        {
          return;
        }

        // Choosing no password gives an empty string, which is then also the value handed to the
        // recipients' password store below.
        zipPassword = dlgZip.UseNoPassword ? string.Empty : dlgZip.ZipPassword;
        // Takes the name from the dialog only after it closed with OK; null or unusable names fall
        // back to the default inside BuildZipFilename.
        zipFilename = this.BuildZipFilename(dlgZip.ZipFilename);
        isPasswordStorable = dlgZip.StorePassword;
      }

      Cursor.Current = Cursors.WaitCursor;
      Zipper.AttachmentZipper.ZipAndReplaceAttachments(mailItem, zipFilename, zipPassword);
      Cursor.Current = Cursors.Default;

      if (isPasswordStorable)
      {
        // Storing the password on the recipients' contacts runs on a pool thread after zipping,
        // and any exception from it is shown as text in a message box.
        ThreadPool.QueueUserWorkItem(state =>
        {
          try
          {
            Zipper.OutlookContact.SetRecipientsZipPasswords(mailItem, zipPassword);
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.ToString(), "Error");
          }
        });
      }
    }

    /// <summary>
    /// Handle the 'Licensing' button click event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event argument.</param>
    private void buttonLicensing_Click(object sender, RibbonControlEventArgs e)
    {
      MSOutlook.Inspector inspector = e.Control.Context;
      var windowHandle = WindowHandle.Create(inspector);

      using (var dlg = new LicensingDialog())
      {
        dlg.LicenseKey = Zipper.Licensing.Instance.LicenseKeyString;
        if (dlg.ShowDialog(windowHandle) == DialogResult.OK)
        {
          // An invalid key is neither persisted nor installed, so the current license stays in
          // place; the button state is still re-evaluated.
          var newLicense = Zipper.Licensing.ParseLicenseKey(dlg.LicenseKey);
          if (newLicense.LicenseKeyValid)
          {
            // Persisting comes before the swap of Instance, so the shared instance is replaced
            // only after persisting returns without throwing.
            newLicense.PersistLicenseKey();
            Zipper.Licensing.Instance = newLicense;
          }
          this.ValidateLicense();
        }
      }
    }


    /// <summary>
    /// Handles the 'Manage passwords' button click event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event argument.</param>
    private void buttonManagePasswords_Click(object sender, RibbonControlEventArgs e)
    {
      MSOutlook.Inspector inspector = e.Control.Context;
      var windowHandle = WindowHandle.Create(inspector);

      using (var dlg = new ManagePasswordsDialog(inspector.Application))
      {
        dlg.ShowDialog(windowHandle);
      }
    }

    /// <summary>
    /// Handle the 'Settings buttom click event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event argument.</param>
    private void buttonSettings_Click(object sender, RibbonControlEventArgs e)
    {
      MSOutlook.Inspector inspector = e.Control.Context;
      try
      {
        var windowHandle = WindowHandle.Create(inspector);
        // Drops the first eight characters of the stored hash; this remainder is what the dialog
        // shows and what the change check at the end compares against.
        var userPassword = Zipper.Settings.Instance.IsDefaultPassword ? string.Empty : Zipper.Settings.Instance.PasswordHash.Substring(8);
        using (var dlgSettings = new SettingsDialog())
        {
          dlgSettings.StorePasswords = Zipper.Settings.Instance.StorePasswords;
          dlgSettings.NoPassword = Zipper.Settings.Instance.NoPassword;
          dlgSettings.AutoLoadPasswords = Zipper.Settings.Instance.AutoLoadPasswords;
          dlgSettings.UserPassword = userPassword;
          dlgSettings.ZipFilename = Zipper.Settings.Instance.ZipFilename;
          if (dlgSettings.ShowDialog(windowHandle) == DialogResult.OK)
          {
            Zipper.Settings.Instance.StorePasswords = dlgSettings.StorePasswords;
            Zipper.Settings.Instance.NoPassword = dlgSettings.NoPassword;
            Zipper.Settings.Instance.AutoLoadPasswords = dlgSettings.AutoLoadPasswords;
            Zipper.Settings.Instance.ZipFilename = dlgSettings.ZipFilename;
            Zipper.Settings.Instance.Persist();

            // Re-encryption of all stored passwords runs only when the password text differs from
            // the value shown at open; other settings are already persisted by then.
            if (dlgSettings.UserPassword != userPassword)
            {
              // The progress dialog invokes UpdateUserPassword with the application and the new
              // password, and that method closes the dialog itself when it finishes.
              using (var dlgUpdate = new ProgressDialog<(MSOutlook.Application app, string userPassword)>(this.UpdateUserPassword, (inspector.Application, dlgSettings.UserPassword)))
              {
                dlgUpdate.Text = Resources.ProgressTitleUpdatingPasswords;
                dlgUpdate.Message = Resources.ProgressMessageUpdatingPasswords;
                dlgUpdate.ShowDialog(windowHandle);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.ToString());
      }
    }
    #endregion

    #region Updating user password
    /// <summary>
    /// Update user password.
    /// </summary>
    /// <param name="dlgSender">Sending dialog.</param>
    /// <param name="info">Information about operation.</param>
    private void UpdateUserPassword(object dlgSender, (MSOutlook.Application app, string userPassword) info)
    {
      var dlgProgress = (ProgressDialog<(MSOutlook.Application, string)>)dlgSender;
      var (app, newUserPassword) = info;

      Cursor.Current = Cursors.WaitCursor;

      // While loading, progress is scaled to 70 percent: with Total 10 and Current 5 the value is
      // (int)(5 * 70 / 100) = 3 of a maximum of 10.
      var processFactor = 70.0;
      void updateProgress(Zipper.OutlookContact.ProgressEventArgs p)
      {
        dlgProgress.ProgressMinimum = 0;
        dlgProgress.ProgressMaximum = p.Total;
        dlgProgress.ProgressValue = (int)((p.Current * processFactor) / 100.0);
      }

      try
      {
        // Loading must come before the new Crypto is set and persisted, since the passwords are
        // read while the previous Crypto is still in place.
        var zipPasswords = Zipper.OutlookContact.LoadAllPasswords(app, false, updateProgress);
        Zipper.Settings.Instance.Crypto = Zipper.Crypto.InitializeFromPassword(newUserPassword);
        Zipper.Settings.Instance.Persist();

        processFactor = 100.0;
        // The rewrite phase counts from 100: with 4 passwords Total is 104 and the reported values
        // run 100, 101, 102, 103.
        var progress = new Zipper.OutlookContact.ProgressEventArgs { Total = 100 + zipPasswords.Count, Current = 100 };
        foreach (var pair in zipPasswords)
        {
          var owner = pair.Value.Item1;
          var decryptedZipPassword = pair.Value.Item2;
          var contact = pair.Value.Item3;
          // Only contacts that already carry the property for this owner are rewritten and saved;
          // the others are skipped but still advance the progress.
          var prop = contact.UserProperties.FindForUser(owner, Zipper.OutlookContact.ZipPasswordPropertyName);
          if (prop != null)
          {
            prop.Value = Zipper.OutlookContact.AddressbookPassword.EncryptToJson(decryptedZipPassword);
            contact.Save();
          }

          updateProgress(progress);
          ++progress.Current;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.ToString());
      }

      Cursor.Current = null;
      dlgProgress.Close();
    }
    #endregion

    /// <summary>
    /// Build zip filename from configured text.
    /// </summary>
    /// <param name="zipFilename">Configured zip file name.</param>
    /// <returns>Zip filename.</returns>
    private string BuildZipFilename(string zipFilename)
    {
      var invalidFilenameChars = System.IO.Path.GetInvalidFileNameChars();

      var sb = new StringBuilder(zipFilename ?? Zipper.Settings.DefaultZipFilename);
      if (sb.Length >= 4)
      {
        // The replacement only looks at the last four characters and is case-sensitive:
        // "Report.zip" becomes "Report", while "Report.ZIP" keeps its extension.
        sb.Replace(".zip", string.Empty, sb.Length - 4, 4);
      }
      for (int i = 0; i < sb.Length; ++i)
      {
        // Each character that is not allowed in a file name becomes an underscore, so "a/b" gives
        // "a_b"; the length never changes.
        if (invalidFilenameChars.Contains(sb[i]))
        {
          sb[i] = '_';
        }
      }

      // A result that is empty or only whitespace, such as from an input of just ".zip", falls
      // back to the default name.
      return string.IsNullOrWhiteSpace(sb.ToString()) ? Zipper.Settings.DefaultZipFilename : sb.ToString();
    }
  }
}
