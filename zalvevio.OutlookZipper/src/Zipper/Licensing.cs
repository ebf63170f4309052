/*
 * Decides which edition the add-in runs as and how long a trial lasts. ParseLicenseKey validates a
 * key and falls back to the built-in trial key when it is invalid. Once that trial has run out, it
 * swaps in the built-in free key, then reads the edition letter and quantity from the final key's
 * feature string. The trial start is the earlier of a per-user registry value and the license
 * file's last write time, so PersistLicenseKey keeps that file time when it rewrites the file.
 * LoadLicenseKey and StartTrial read or create the license file.
 */
using System;
using System.IO;
using System.Linq;

namespace zalvevio.OutlookZipper.Zipper
{
    internal class Licensing
    {
        private const string DefaultTrialLicenseKey = "000002-81O7-n+CXzJwlO2BEi1Ae5UDAm1Tf+NR+HmZtNdBBpfIKDW0kIZsfPCinjA/bPxd5yE9QMpZbapxb0wv+jxyll9+IIq==";
        private const string DefaultFreeLicenseKey = "000007-27J2-7zmVbkdWBsQ63TDkcWJ4Luf8R79QOQ43OqNUcIHTUyACdqHRCFpkQK730TP3YDbsdHBrZE3GbSc18wj/kWjfpu==";

        private string _licenseKeyString;
        private zalvevio.Licensing.LicenseKey _licenseKey;

        public enum EditionFlag
        {
            Trial = 0,
            Free = 1,
            Standard = 2,
            Company = 3,
        }

        public static Licensing StartTrial()
        {
            var license = ParseLicenseKey(DefaultTrialLicenseKey);
            license.PersistLicenseKey();
            return license;
        }

        public static Licensing ParseLicenseKey(string licenseKey)
        {
            var license = new Licensing();

            // primary license
            license._licenseKeyString = licenseKey;
            license._licenseKey = zalvevio.Licensing.LicenseKey.ParseAndValidate(licenseKey);
            // Here LicenseKeyValid only tests for a parsed key, because TrialExpired is still
            // false on a fresh instance.
            if (!license.LicenseKeyValid)
            {
                // fallback to trial license
                license._licenseKeyString = DefaultTrialLicenseKey;
                license._licenseKey = zalvevio.Licensing.LicenseKey.ParseAndValidate(DefaultTrialLicenseKey);
            }

            // parse features of e.g. trial license
            license.ParseLicenseFeatures();

            // verify trial
            license.VerifyTrialLicense();
            // The first feature parse sets Edition, which VerifyTrialLicense needs before it does
            // any work. Only a trial key can expire, and an expired one is replaced by the free
            // key.
            if (license.TrialExpired)
            {
                // switch trial license to free license
                license._licenseKeyString = DefaultFreeLicenseKey;
                license._licenseKey = zalvevio.Licensing.LicenseKey.ParseAndValidate(DefaultFreeLicenseKey);
            }

            // parse features of final license
            license.Version = license._licenseKey.Features.Substring(0, 2);
            // Features layout: characters 0–1 are the version, character 2 is the edition letter
            // and the rest is the quantity. For example, "01S5" gives Version "01", edition
            // Standard and Quantity 5.
            license.ParseLicenseFeatures();

            // parse quantity of final license
            license.ParseLicenseQuantity();

            return license;
        }

        public static Licensing LoadLicenseKey()
        {
            var licenseFile = GetLicenseKeyFilePath();
            if (File.Exists(licenseFile))
            {
                var licenseKey = File.ReadAllText(licenseFile);
                return ParseLicenseKey(licenseKey);
            }

            // in any other case return a trial license
            return StartTrial();
        }

        /// <summary>
        /// An instance with default values and no key, so LicenseKeyValid is false while Edition
        /// Trial turns every Feature flag on.
        /// </summary>
        public static Licensing Instance = new Licensing();

        public zalvevio.Licensing.LicenseKey LicenseKey { get { return _licenseKey; } }
        public string LicenseKeyString { get { return _licenseKeyString; } }
        public bool LicenseKeyValid { get { return (_licenseKey != null) && !TrialExpired; } }
        public string Version { get; set; } = "01";
        public bool TrialExpired { get; private set; } = false;
        public int TrialRemainingDays { get; private set; } = 0;

        public EditionFlag Edition { get; set; } = EditionFlag.Trial;
        public int Quantity { get; set; } = 1;

        /// <summary>
        /// Each feature is on for every edition except Free.
        /// </summary>
        public bool FeatureStorePassword => (Edition == EditionFlag.Trial) || (Edition == EditionFlag.Standard) || (Edition == EditionFlag.Company);
        public bool FeatureMultipleFiles => (Edition == EditionFlag.Trial) || (Edition == EditionFlag.Standard) || (Edition == EditionFlag.Company);
        public bool FeatureCustomZipFilename => (Edition == EditionFlag.Trial) || (Edition == EditionFlag.Standard) || (Edition == EditionFlag.Company);

        public override string ToString()
        {
            return string.Format("License Version {0}, Edition {1}, Serialnumber {2}", Version, Edition, _licenseKey?.Serialnumber ?? "NA");
        }

        public void PersistLicenseKey()
        {
            var licenseFile = GetLicenseKeyFilePath();
            var timestamp = DateTime.UtcNow;

            if (File.Exists(licenseFile))
            {
                // preserve file timestamp to avoid trial issues when persisting the same license again
                timestamp = File.GetLastWriteTimeUtc(licenseFile);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(licenseFile));
            }

            File.WriteAllText(licenseFile, _licenseKeyString);
            // The file's last write time is one of the two trial start sources. Rewriting an
            // existing file therefore keeps its old time, and only a newly created file gets the
            // current time.
            File.SetLastWriteTimeUtc(licenseFile, timestamp);
        }

        private void ParseLicenseFeatures()
        {
            // Features needs at least three characters. An unknown letter leaves Edition
            // unchanged.
            var editionChar = _licenseKey.Features[2];
            switch (editionChar)
            {
                case 'T': Edition = EditionFlag.Trial; break;
                case 'F': Edition = EditionFlag.Free; break;
                case 'S': Edition = EditionFlag.Standard; break;
                case 'C': Edition = EditionFlag.Company; break;
            }
        }

        private void ParseLicenseQuantity()
        {
            var quantityText = _licenseKey.Features.Substring(3);
            // A non-numeric or empty tail makes TryParse yield 0, so Quantity becomes 0 rather
            // than the default 1.
            int.TryParse(quantityText, out var quantity);
            Quantity = quantity;
        }

        private void VerifyTrialLicense()
        {
            if (Edition != EditionFlag.Trial)
            {
                return;
            }

            try
            {
                var trialTimestamp = GetTrialTimestamp();
                // Remaining days are 30 minus the whole elapsed days, with elapsed capped at 30.
                // For example, 12.7 days elapsed gives 18, and 45 days gives 0, which marks the
                // trial expired. A start half a day in the future floors -0.5 to -1 and gives 31.
                TrialRemainingDays = 30 - (int)Math.Floor(Math.Min(30, (DateTime.UtcNow - trialTimestamp).TotalDays));
                TrialExpired = TrialRemainingDays <= 0;
            }
            catch (Exception)
            {
            }
        }

        private static DateTimeOffset GetTrialTimestamp()
        {
            var timestampRegistry = GetTrialTimestampFromRegistry();
            var timestampLicenseFile = GetTrialTimestampFromLicenseFile();
            // The earlier timestamp wins, so the trial counts from whichever source records the
            // older start.
            return timestampRegistry < timestampLicenseFile ? timestampRegistry : timestampLicenseFile;
        }

        private static DateTimeOffset GetTrialTimestampFromLicenseFile()
        {
            var timestampLicenseFile = DateTimeOffset.UtcNow;
            var licenseFile = GetLicenseKeyFilePath();
            if (File.Exists(licenseFile))
            {
                timestampLicenseFile = File.GetLastWriteTimeUtc(licenseFile);
            }

            return timestampLicenseFile;
        }

        private static DateTimeOffset GetTrialTimestampFromRegistry()
        {
            try
            {
                // Opened writable because a missing or discarded Trial value is written back here.
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Outlook\Addins\zalvevio.OutlookZipper", true))
                {
                    if (key != null)
                    {
                        // A missing value converts to 0, which the next steps treat as unset and
                        // replace with the current time.
                        var trialUnixTime = Convert.ToInt64(key.GetValue("Trial"));
                        if ((trialUnixTime > 0) && (DateTimeOffset.FromUnixTimeSeconds(trialUnixTime) - DateTimeOffset.UtcNow > TimeSpan.FromDays(1)))
                        {
                            trialUnixTime = 0;  // don't trust wrong system timestamps
                        }

                        if (trialUnixTime == 0)
                        {
                            var now = DateTimeOffset.UtcNow;
                            trialUnixTime = now.ToUnixTimeSeconds();
                            key.SetValue("Trial", trialUnixTime, Microsoft.Win32.RegistryValueKind.QWord);
                        }

                        return DateTimeOffset.FromUnixTimeSeconds(trialUnixTime);
                    }
                }
            }
            catch (Exception)
            {
            }

            // A missing key or any registry error yields the current time, so GetTrialTimestamp
            // uses the license file time whenever that is earlier.
            return DateTimeOffset.UtcNow;
        }

        private static string GetLicenseKeyFilePath()
        {            
            // The license file lives under the per-user roaming application data folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"zalvevio\OutlookZipper\license.key");
        }
    }
}
