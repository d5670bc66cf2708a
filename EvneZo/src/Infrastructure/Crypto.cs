using System;
using System.Security.Cryptography;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Password hashes for users and POS PINs, in the widely used PBKDF2 layout of
    /// System.Web.Helpers.Crypto: base64 of a 0x00 marker, a 16-byte salt and a 32-byte
    /// HMAC-SHA1 subkey after 1000 iterations.
    /// </summary>
    public static class Crypto
    {
        private const int SaltSize = 16;
        private const int SubkeySize = 32;
        private const int Iterations = 1000;

        public static string HashPassword(string password)
        {
            ArgumentNullException.ThrowIfNull(password);
            byte[] output = new byte[1 + SaltSize + SubkeySize];
            RandomNumberGenerator.Fill(output.AsSpan(1, SaltSize));
            byte[] subkey = Rfc2898DeriveBytes.Pbkdf2(password, output.AsSpan(1, SaltSize).ToArray(), Iterations, HashAlgorithmName.SHA1, SubkeySize);
            subkey.CopyTo(output, 1 + SaltSize);
            return Convert.ToBase64String(output);
        }

        /// <summary>
        /// False for a missing or malformed hash (for example a user without a PIN).
        /// </summary>
        public static bool VerifyHashedPassword(string hashedPassword, string password)
        {
            ArgumentNullException.ThrowIfNull(password);
            if (string.IsNullOrEmpty(hashedPassword))
            {
                return false;
            }

            byte[] stored = new byte[1 + SaltSize + SubkeySize];
            if (!Convert.TryFromBase64String(hashedPassword, stored, out int length) || length != stored.Length || stored[0] != 0)
            {
                return false;
            }

            byte[] subkey = Rfc2898DeriveBytes.Pbkdf2(password, stored.AsSpan(1, SaltSize).ToArray(), Iterations, HashAlgorithmName.SHA1, SubkeySize);
            return CryptographicOperations.FixedTimeEquals(subkey, stored.AsSpan(1 + SaltSize));
        }
    }
}
