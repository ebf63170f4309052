using System.ComponentModel;
using Microsoft.Office.Tools.Ribbon;

namespace zalvevio.OutlookZipper
{
    public partial class ComposeMailRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private Microsoft.Office.Tools.Ribbon.RibbonGroup groupZipperAttachments;
        private Microsoft.Office.Tools.Ribbon.RibbonGroup groupZipperSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonZipAttachments;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonManagePasswords;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonLicensing;

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public ComposeMailRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
            this.groupZipperAttachments.Label = "Anhänge";
            this.buttonZipAttachments.Description = "Alle Anhänge in ein ZIP Archive überführen.";
            this.buttonZipAttachments.Label = "ZIP erstellen";
            this.buttonZipAttachments.ScreenTip = "Alle Anhänge der EMail in ein ZIP Archive überführen.";

            this.groupZipperSettings.Label = "Verwaltung";
            this.buttonManagePasswords.Label = "Kennwörter verwalten";
            this.buttonSettings.Label = "Einstellungen";
            this.buttonLicensing.Label = "Lizensierung";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupZipperAttachments = this.Factory.CreateRibbonGroup();
            this.buttonZipAttachments = this.Factory.CreateRibbonButton();
            this.groupZipperSettings = this.Factory.CreateRibbonGroup();
            this.buttonManagePasswords = this.Factory.CreateRibbonButton();
            this.buttonSettings = this.Factory.CreateRibbonButton();
            this.buttonLicensing = this.Factory.CreateRibbonButton();
            Microsoft.Office.Tools.Ribbon.RibbonTab tabZipper = this.Factory.CreateRibbonTab();
            tabZipper.SuspendLayout();
            this.groupZipperAttachments.SuspendLayout();
            this.groupZipperSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabZipper
            // 
            tabZipper.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            tabZipper.Groups.Add(this.groupZipperAttachments);
            tabZipper.Groups.Add(this.groupZipperSettings);
            tabZipper.Label = "Zipper";
            tabZipper.Name = "tabZipper";
            // 
            // groupZipperAttachments
            // 
            this.groupZipperAttachments.Items.Add(this.buttonZipAttachments);
            this.groupZipperAttachments.Label = "Anhänge";
            this.groupZipperAttachments.Name = "groupZipperAttachments";
            // 
            // buttonZipAttachments
            // 
            this.buttonZipAttachments.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonZipAttachments.Label = "Create ZIP";
            this.buttonZipAttachments.Name = "buttonZipAttachments";
            this.buttonZipAttachments.OfficeImageId = "ManageAttachments";
            this.buttonZipAttachments.ShowImage = true;
            this.buttonZipAttachments.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonZipAttachments_Click);
            // 
            // groupZipperSettings
            // 
            this.groupZipperSettings.Items.Add(this.buttonManagePasswords);
            this.groupZipperSettings.Items.Add(this.buttonSettings);
            this.groupZipperSettings.Items.Add(this.buttonLicensing);
            this.groupZipperSettings.Label = "Verwaltung";
            this.groupZipperSettings.Name = "groupZipperSettings";
            // 
            // buttonManagePasswords
            // 
            this.buttonManagePasswords.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonManagePasswords.Label = "Manage Passwords";
            this.buttonManagePasswords.Name = "buttonManagePasswords";
            this.buttonManagePasswords.OfficeImageId = "AccessListContacts";
            this.buttonManagePasswords.ShowImage = true;
            this.buttonManagePasswords.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonManagePasswords_Click);
            // 
            // buttonSettings
            // 
            this.buttonSettings.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonSettings.Label = "Settings";
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.OfficeImageId = "ApplicationOptionsDialog";
            this.buttonSettings.ShowImage = true;
            this.buttonSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonSettings_Click);
            // 
            // buttonLicensing
            // 
            this.buttonLicensing.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonLicensing.Label = "Licensing";
            this.buttonLicensing.Name = "buttonLicensing";
            this.buttonLicensing.OfficeImageId = "ShowCertificatesPage";
            this.buttonLicensing.ShowImage = true;
            this.buttonLicensing.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonLicensing_Click);
            // 
            // ComposeMailRibbon
            // 
            this.Name = "ComposeMailRibbon";
            this.RibbonType = "Microsoft.Outlook.Mail.Compose";
            this.Tabs.Add(tabZipper);
            this.Close += new System.EventHandler(this.ComposeMailRibbon_Close);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.ComposeMailRibbon_Load);
            tabZipper.ResumeLayout(false);
            tabZipper.PerformLayout();
            this.groupZipperAttachments.ResumeLayout(false);
            this.groupZipperAttachments.PerformLayout();
            this.groupZipperSettings.ResumeLayout(false);
            this.groupZipperSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
