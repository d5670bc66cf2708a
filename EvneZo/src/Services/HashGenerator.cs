using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EvneZo.Services
{
    /// <summary>
    /// Signs fiscal documents (Portuguese certified-software rule): RSA-SHA1, PKCS#1 v1.5, over
    /// "documentDate;systemEntryDate;type series/number;grossTotal;previousHash", the text that
    /// HashService rebuilds to validate the chain. The private key is not part of the program: it
    /// is read from a file (RSA key as PEM or as .NET RSAKeyValue XML) the first time a document is
    /// signed; without it signing fails.
    /// </summary>
    public sealed class HashGenerator : IHashGenerator
    {
        /// <summary>Documents\EvneZo ERP\signature.key.</summary>
        public static readonly string DefaultKeyPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "signature.key");

        private readonly string keyPath;
        private readonly object sync = new();
        private RSA rsa;

        public HashGenerator(string keyPath)
        {
            this.keyPath = keyPath;
        }

        public string GenerateHash(DocumentType documentType,
                                   DateTime documentDate,
                                   DateTime systemEntryDate,
                                   int documentNumber,
                                   string billingNumberCode,
                                   decimal grossTotal,
                                   string previousDocumentHash,
                                   out string stringToHash)
        {
            // Same layout as HashService.BuildHash, with the document number written as
            // HashService.ValidateSaftHash does: "FT A/12".
            stringToHash = string.Format(CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd};{1:yyyy-MM-ddTHH:mm:ss};{2} {3}/{4};{5:0.00};{6}",
                documentDate,
                systemEntryDate,
                documentType,
                billingNumberCode,
                documentNumber,
                grossTotal,
                previousDocumentHash ?? string.Empty);

            byte[] data = Encoding.UTF8.GetBytes(stringToHash);
            lock (sync)
            {
                rsa ??= LoadKey();
                return Convert.ToBase64String(rsa.SignData(data, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            }
        }

        private RSA LoadKey()
        {
            if (string.IsNullOrWhiteSpace(keyPath) || !File.Exists(keyPath))
            {
                throw new InvalidOperationException($"The document signing key was not found at '{keyPath}'. Documents cannot be signed without it.");
            }

            string text = File.ReadAllText(keyPath).Trim();
            var key = RSA.Create();
            if (text.StartsWith('<'))
            {
                key.FromXmlString(text);
            }
            else
            {
                key.ImportFromPem(text);
            }

            return key;
        }
    }
}
