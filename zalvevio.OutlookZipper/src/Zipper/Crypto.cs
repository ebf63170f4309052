/*
 * Holds a SHA-256 password hash and uses it as a repeating XOR key to turn strings into text
 * tokens and back. It also keeps a second hash of that hash, which other code stores next to
 * encrypted values to tell which key was used. The constructor is private, so instances come only
 * from the two factory methods. An empty password and an empty stored hash both fall back to the
 * built-in default hash, which IsDefaultPassword reports.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace zalvevio.OutlookZipper.Zipper
{
    internal sealed class Crypto
    {
        private const string DefaultPasswordHashBase64 = "Vzocl139eYnKeMrB6E2onVEMEuSET9s5pimDBHQDd+b=";
        private const int SaltLength = 4;

        private Crypto(byte[] passwordHash)
        {
            _passwordHash = passwordHash;
            IsDefaultPassword = IsDefaultPasswordHash(passwordHash);
            // A hash of the key bytes. OutlookContact compares it with the stored H field before
            // it attempts Decrypt.
            _addressbookPasswordHash = CalculateHash(passwordHash);
        }

        public static Crypto InitializeFromPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                // use default password
                return new Crypto(Convert.FromBase64String(DefaultPasswordHashBase64));
            }

            return new Crypto(CalculateHash(password));
        }

        public static Crypto InitializeFromHash(string passwordHashBase64)
        {
            if (string.IsNullOrEmpty(passwordHashBase64))
            {
                // use default password
                return InitializeFromPassword(null);
            }

            return new Crypto(Convert.FromBase64String(passwordHashBase64));
        }

        public string PasswordHashBase64 { get { return Convert.ToBase64String(_passwordHash); } }
        public string AddressbookPasswordHashBase64 { get { return Convert.ToBase64String(_addressbookPasswordHash); } }

        public bool IsDefaultPassword { get; private set; }

        public string Encrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            var salt = GetRandomSalt();
            var data = Encoding.UTF8.GetBytes(value);
            var encrypted = XorBytes(salt, data);

            // Token layout is the tag "01", then the four hex digits of the salt, then the Base64
            // of the XORed UTF-8 bytes. Null or empty input returns null instead of a token.
            return "01" + salt + Convert.ToBase64String(encrypted);
        }

        public string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            try
            {
                // Reads the layout that Encrypt writes. It skips the two-character tag, takes four
                // salt characters and decodes the rest. Input that is too short or not valid
                // Base64 throws inside the try and returns null.
                value = value.Substring(2);
                var salt = value.Substring(0, SaltLength);
                value = value.Substring(SaltLength);

                var data = Convert.FromBase64String(value);
                var plainBytes = XorBytes(salt, data);

                return Encoding.UTF8.GetString(plainBytes);
            }
            catch
            {
                return null;
            }
        }

        private static string GetRandomSalt()
        {
            var random = new Random();
            // The upper bound of Next is exclusive, so values run from 0x1000 to 0xFFFE and always
            // print as exactly four hex digits, matching SaltLength.
            return random.Next(0x1000, 0xffff).ToString("X");
        }

        private byte[] XorBytes(string salt, byte[] data)
        {
            var result = new byte[data.Length];
            var key = _passwordHash;
            // The salt only chooses where in the key the XOR starts. For a 32-byte SHA-256 key,
            // salt "1A2B" is 6699 and 6699 % 32 = 11, so data byte 0 uses key[11] and the index
            // wraps to 0 after key[31]. XOR undoes itself, so Encrypt and Decrypt share this
            // method.
            var offset = Convert.ToInt32(salt, 16) % key.Length;
            var i = 0;
            while (i < data.Length)
            {
                if (offset >= key.Length)
                {
                    offset = 0;
                }

                result[i] = (byte)(data[i] ^ key[offset]);
                i++;
                offset++;
            }

            return result;
        }

        private static byte[] CalculateHash(string data)
        {
            return CalculateHash(Encoding.UTF8.GetBytes(data));
        }

        private static byte[] CalculateHash(byte[] data)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(data);
            }
        }

        private static bool IsDefaultPasswordHash(byte[] hash)
        {
            var defaulthash = Convert.FromBase64String(DefaultPasswordHashBase64);
            return hash.SequenceEqual(defaulthash);
        }

        private readonly byte[] _passwordHash;
        private readonly byte[] _addressbookPasswordHash;
    }
}
