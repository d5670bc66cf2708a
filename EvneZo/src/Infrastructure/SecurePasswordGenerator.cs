using System;
using System.Security.Cryptography;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Random passwords from the system's cryptographic generator.
    /// </summary>
    public static class SecurePasswordGenerator
    {
        private const string Lower = "abcdefghijkmnopqrstuvwxyz";
        private const string Upper = "ABCDEFGHJKLMNPQRSTUVWXYZ";
        private const string Digits = "23456789";
        private const string Symbols = "!@#$%&*-_=+?";

        /// <summary>
        /// Letters and digits only (look-alike characters such as l, 1, O and 0 left out).
        /// </summary>
        public static string Generate(int length)
        {
            return RandomNumberGenerator.GetString(Lower + Upper + Digits, length);
        }

        /// <summary>
        /// Letters, digits and symbols; from four characters on, at least one of each kind.
        /// </summary>
        public static string GenerateComplex(int length)
        {
            char[] password = RandomNumberGenerator.GetItems<char>(Lower + Upper + Digits + Symbols, length);
            if (length >= 4)
            {
                string[] kinds = { Lower, Upper, Digits, Symbols };
                for (int i = 0; i < kinds.Length; i++)
                {
                    password[i] = kinds[i][RandomNumberGenerator.GetInt32(kinds[i].Length)];
                }

                RandomNumberGenerator.Shuffle<char>(password);
            }

            return new string(password);
        }
    }
}
