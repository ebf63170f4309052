/*
 * Holds the options and saves them as JSON in the user's application-data folder, under
 * zalvevio\OutlookZipper\settings.json. Load reads that file and falls back to defaults when it is
 * missing or cannot be read or parsed. Persist writes the current values back. The password state
 * lives in the Crypto object, which is not serialized; only its hash travels through PasswordHash,
 * whose setter rebuilds Crypto when the file is loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace zalvevio.OutlookZipper.Zipper
{
    public class Settings
    {

        /// <summary>
        /// Starts as a default instance; Load returns a new object and does not assign it here.
        /// </summary>
        public static Settings Instance = new Settings();

        public bool StorePasswords { get; set; }
        public bool NoPassword { get; set; }
        public bool AutoLoadPasswords { get; set; }
        public string PasswordHash
        {
            get => Crypto.PasswordHashBase64;
            set => Crypto = Crypto.InitializeFromHash(value);
        }

        public const string DefaultZipFilename = "Archive";
        public string ZipFilename { get; set; } = Settings.DefaultZipFilename;

        [JsonIgnore]
        public string CleanedZipFilename
        {
            get
            {
                char[] invalidFilenameChars = Path.GetInvalidFileNameChars();
                StringBuilder cleanedFileName = new StringBuilder(this.ZipFilename ?? Settings.DefaultZipFilename);
                // Drops a trailing lower-case ".zip" only, since the replace is limited to the
                // last four characters: "Mail.zip" becomes "Mail", while "Mail.ZIP" stays as it
                // is.
                if (cleanedFileName.Length >= 4)
                    cleanedFileName.Replace(".zip", string.Empty, cleanedFileName.Length - 4, 4);

                for (int i = 0; i < cleanedFileName.Length; i++)
                {
                    if (invalidFilenameChars.Contains(cleanedFileName[i]))
                        cleanedFileName[i] = '_';
                }

                // A name that ends up empty or blank, such as ".zip", falls back to Archive.
                if (string.IsNullOrWhiteSpace(cleanedFileName.ToString()))
                    return Settings.DefaultZipFilename;

                return cleanedFileName.ToString();
            }
        }

        [JsonIgnore]
        internal Crypto Crypto { get; set; } = Crypto.InitializeFromPassword(null);
        [JsonIgnore]
        public bool IsDefaultPassword { get => this.Crypto.IsDefaultPassword; }

        public Settings()
        {
        }

        public void Persist()
        {
            string settingsFilePath = GetSettingsFilePath();
            // Creates the folder on the first save; it does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFilePath));
            string jsonString = JsonSerializer.Serialize(this);
            File.WriteAllText(settingsFilePath, jsonString);
        }

        public static Settings Load()
        {
            try
            {
                string settingsFilePath = GetSettingsFilePath();
                if (!File.Exists(settingsFilePath))
                    return new Settings();

                string jsonString = File.ReadAllText(settingsFilePath);
                return JsonSerializer.Deserialize<Settings>(jsonString);
            }
            catch
            {
                return new Settings();
            }
        }

        private static string GetSettingsFilePath()
        {
            string basePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(basePath, "zalvevio", nameof(OutlookZipper), "settings.json");
        }
    }
}
