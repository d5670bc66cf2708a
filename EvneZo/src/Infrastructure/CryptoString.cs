using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Reversible encryption of personal data fields, keyed by the device key from
    /// LocalSettings.Devices, and the one-way search hashes stored beside them.
    /// Encrypt/Decrypt are also extension methods, so <c>text.Encrypt(key)</c> works.
    /// </summary>
    public static class CryptoString
    {
        private const int NonceSize = 12;
        private const int TagSize = 16;
        private const int KeyIterations = 100_000;
        private static readonly byte[] KeySalt = Encoding.UTF8.GetBytes("EvneZo.CryptoString");
        private static readonly ConcurrentDictionary<string, byte[]> DerivedKeys = new();

        /// <summary>
        /// AES-256-GCM with a fresh nonce, so the same text encrypts differently each time:
        /// search goes through HashText, never through the cipher text. The result is base64 of
        /// nonce, tag and cipher text. Null or empty text is returned as it is.
        /// </summary>
        public static string Encrypt(this string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] output = new byte[NonceSize + TagSize + plain.Length];
            Span<byte> nonce = output.AsSpan(0, NonceSize);
            RandomNumberGenerator.Fill(nonce);
            using var aes = new AesGcm(DeriveKey(key), TagSize);
            aes.Encrypt(nonce, plain, output.AsSpan(NonceSize + TagSize), output.AsSpan(NonceSize, TagSize));
            return Convert.ToBase64String(output);
        }

        /// <summary>
        /// Reverses Encrypt. A wrong key or altered text throws a CryptographicException. Text
        /// that is not an output of Encrypt (not base64, or too short) is returned as it is: rows
        /// stored in clear, such as the seeded demo and system-owned customers, are decrypted
        /// field by field too. Null or empty text is returned as it is.
        /// </summary>
        public static string Decrypt(this string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            byte[] input = new byte[text.Length];
            if (!Convert.TryFromBase64String(text, input, out int length) || length < NonceSize + TagSize)
            {
                return text;
            }

            input = input[..length];

            byte[] plain = new byte[input.Length - NonceSize - TagSize];
            using var aes = new AesGcm(DeriveKey(key), TagSize);
            aes.Decrypt(input.AsSpan(0, NonceSize), input.AsSpan(NonceSize + TagSize), input.AsSpan(NonceSize, TagSize), plain);
            return Encoding.UTF8.GetString(plain);
        }

        /// <summary>
        /// SHA-256 (hex) of the trimmed, upper-cased text, so a search for "ana" finds the hash
        /// stored for "Ana". Null or empty text is returned as it is.
        /// </summary>
        public static string HashText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text.Trim().ToUpperInvariant()));
            return Convert.ToHexString(hash);
        }

        /// <summary>
        /// PBKDF2 of the device key, cached per key because whole tables are encrypted row by row.
        /// </summary>
        private static byte[] DeriveKey(string key)
        {
            ArgumentException.ThrowIfNullOrEmpty(key);
            return DerivedKeys.GetOrAdd(key, k => Rfc2898DeriveBytes.Pbkdf2(k, KeySalt, KeyIterations, HashAlgorithmName.SHA256, 32));
        }
    }
}
