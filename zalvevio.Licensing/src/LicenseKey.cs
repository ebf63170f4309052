using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace zalvevio.Licensing
{
    /// <summary>
    /// Holds a serial number and feature set that can be signed into, or verified from, a license
    /// string.
    /// </summary>
    public class LicenseKey
    {
        /// <summary>
        /// The serial number of this license
        /// </summary>
        public string Serialnumber { get; set; }


        /// <summary>
        /// The features of this license
        /// </summary>
        public string Features { get; set; }


        /// <summary>
        /// Construct a license key.
        /// </summary>
        /// <param name="serialnumber">The serial number</param>
        /// <param name="features">The features or capabilities of this license</param>
        public LicenseKey(string serialnumber, string features)
        {
            Serialnumber = serialnumber;
            Features = features;
        }


        /// <summary>
        /// Create a license string from this license key.
        /// </summary>
        /// <param name="privateKey">The private signature key from a key pair</param>
        /// <returns>The license string to send to the customer</returns>
        public string ToLicenseString(byte[] privateKey)
        {
            string licenseHead = Serialnumber + "-" + Features;
            // The private key must be a full ECC private blob that pairs with the embedded public
            // key.
            var cngKey = CngKey.Import(privateKey, CngKeyBlobFormat.EccFullPrivateBlob);
            using (var signatureAlgorithm = new ECDsaCng(cngKey))
            {
                string signature = Convert.ToBase64String(signatureAlgorithm.SignData(Encoding.UTF8.GetBytes(licenseHead)));
                // Base64 never produces '-', so the signature stays a single dash-free last part.
                return licenseHead + "-" + signature;
            }
        }


        /// <summary>
        /// Parse and validate a license string and return a validated <see cref="LicenseKey"/> instance or null.
        /// </summary>
        /// <param name="licenseKey">The license key string</param>
        /// <returns>The license key or null if validation fails.</returns>
        public static LicenseKey ParseAndValidate(string licenseKey)
        {
            // A license has exactly three dash-separated parts, so a serial or feature set that
            // contains '-' produces more parts and is rejected here.
            string[] parts = licenseKey.Split('-');
            if (parts.Length != 3)
                return null;

            string serial = parts[0];
            string features = parts[1];
            string signatureBase64 = parts[2];
            // This rebuilds the exact text that ToLicenseString signed, so both sides must join
            // serial and features the same way.
            string licenseHead = serial + "-" + features;

            // The public key is stored as Base64 text in an embedded resource named relative to
            // this class's namespace.
            var publicKey = ReadManifestResource("public.key");
            var cngKey = CngKey.Import(publicKey, CngKeyBlobFormat.EccFullPublicBlob);
            using (var signatureAlgorithm = new ECDsaCng(cngKey))
            {
                // Verification uses UTF-8 bytes of the head, matching the encoding used when
                // signing.
                if (!signatureAlgorithm.VerifyData(Encoding.UTF8.GetBytes(licenseHead), Convert.FromBase64String(signatureBase64)))
                    return null;
            }

            return new LicenseKey(serial, features);
        }


        private static byte[] ReadManifestResource(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(LicenseKey), name))
            {
                if (stream == null)
                    throw new ArgumentException("Manifest resource with name '" + name + "' not found in assembly.");
                return Convert.FromBase64String(new StreamReader(stream).ReadToEnd());
            }
        }
    }
}
