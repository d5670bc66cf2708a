/*
 * Checks the RSA signatures of billing documents, and also encrypts and decrypts strings with a
 * password. For validation, BuildHash joins each document's date, entry timestamp, number, gross
 * total and the previous document's signature into one text. IsHashValid then checks the Base64
 * signature against that text with the embedded public key and SHA-1. The single-document overload
 * returns one message. The batch overload walks invoices, stock movements and work documents in
 * order and collects messages in a list kept on the instance. The protection methods salt,
 * optionally compress and AES-encrypt UTF-8 text under a key derived from the password, and
 * UnprotectString undoes those steps in reverse order.
 */
using Newtonsoft.Json;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EvneZo.Services
{
    public sealed class HashService : IHashService
    {
        #region Fields
        /// <summary>
        /// Holds only a modulus and exponent, the public half of an RSA key in XML form, so this
        /// class can verify signatures but not create them.
        /// </summary>
        private const string publicKey = "<RSAKeyValue><Modulus>vU9AbSDUgXjuKEHl8UaYWfboVz0YRnMMspGHxZ59aJSEYwMYPNsmakNBS9is3+BGXd3AVlthaPmNW5BUuzICNyCQ+DldQ9dP8jr7xcyv1+E5xrMobF8+4xD2ST+DuAUw41ZTCZA3/r47BXonF/DWx+PpVhS68zorDWiJZUJGVg8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// Used by the ProtectString and UnprotectString overloads that take no password; text
        /// protected through one of them can only be read back through the matching overload.
        /// </summary>
        private const string defaultPassword = "PROTECTION_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Reused by every signature check: BuildHash clears and refills it and IsHashValid reads
        /// it right after, so these two calls must stay paired with nothing else writing to it in
        /// between.
        /// </summary>
        private readonly StringBuilder toHash = new StringBuilder();
        /// <summary>
        /// Created anew by each call of the batch ValidateSaftHash; HashExists and AddError write
        /// into it, so they depend on that call having created it first.
        /// </summary>
        private List<string> errorMessages;
        #endregion

        #region Methods

        #region Documents
        /// <summary>
        /// Returns null for a null document and a message when the signature, or a needed previous
        /// signature, is absent; otherwise it returns what IsHashValid returns, an empty string on
        /// a match or an error message. Only numbers above 1 require previousHash; for number 1 a
        /// null previousHash becomes empty text in the signed string.
        /// </summary>
        public string ValidateSaftHash(DocumentHeader document, string previousHash)
        {
            if (document == null)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(document.HashString))
            {
                return "O documento não está assinado";
            }

            if (document.Number > 1 && string.IsNullOrWhiteSpace(previousHash))
            {
                return "O documento anterior em falta";
            }

            // Both objects are disposed when the method returns; the SHA1 instance is handed to
            // VerifyData to choose the digest.
            using var hasher = SHA1.Create();
            using var rsaCryptokey = new RSACryptoServiceProvider(1024);
            rsaCryptokey.FromXmlString(publicKey);

            // Builds type, space, series code, slash and number, so type FT, code A and number 12
            // give "FT A/12"; this text is part of the verified string, so its layout must match
            // the one that was signed.
            var documentNo = $"{document.TypeId} {document.BillingNumber.Code}/{document.Number}";
            BuildHash(toHash, document.DocumentDate, document.SystemEntryDate, documentNo, document.Total, previousHash);

            return IsHashValid(toHash.ToString(), document.HashString, rsaCryptokey, hasher, documentNo);
        }

        /// <summary>
        /// Returns every collected message, which is empty when all checks pass or documents is
        /// null. In each section, a document is verified only when it continues the previous one
        /// (same type and a number one higher) or has number 1, and all other documents are left
        /// unverified. A missing signature is still reported for every document, because HashExists
        /// runs first.
        /// </summary>
        public IEnumerable<string> ValidateSaftHash(Models.SaftV4.SourceDocuments documents)
        {
            errorMessages = new List<string>();

            if (documents == null)
            {
                return errorMessages;
            }

            using var hasher = SHA1.Create();
            using var rsaCryptokey = new RSACryptoServiceProvider(1024);
            rsaCryptokey.FromXmlString(publicKey);

            #region Faturas
            if (documents.SalesInvoices != null)
            {
                // Numbers must contain a slash followed by an integer, because the part after the
                // first slash goes through Convert.ToInt32; "FT A/12" yields 12, and a number
                // without a slash throws.
                for (var i = 0; i < documents.SalesInvoices.Invoice.Length; i++)
                {
                    var document = documents.SalesInvoices.Invoice[i];

                    // sequenceError ends true only when this invoice directly follows the previous
                    // one, for example "FT A/11" then "FT A/12" of the same type; in that case the
                    // previous invoice's signature is chained in.
                    var sequenceError = true;
                    if (i == 0 || document.InvoiceType != documents.SalesInvoices.Invoice[i - 1].InvoiceType ||
                        Convert.ToInt32(document.InvoiceNo.Split('/')[1]) != Convert.ToInt32(documents.SalesInvoices.Invoice[i - 1].InvoiceNo.Split('/')[1]) + 1)
                    {
                        sequenceError = false;
                    }

                    // With the flag false and number 1, the invoice starts a new chain and is
                    // checked against an empty previous signature; "FT A/13" after "FT A/11"
                    // matches neither case and is not verified.
                    if (HashExists(document.Hash, document.InvoiceNo) && (sequenceError || Convert.ToInt32(document.InvoiceNo.Split('/')[1]) == 1))
                    {
                        BuildHash(toHash, document.InvoiceDate, document.SystemEntryDate, document.InvoiceNo, document.DocumentTotals.GrossTotal, sequenceError ? documents.SalesInvoices.Invoice[i - 1].Hash : string.Empty);

                        var result = IsHashValid(toHash.ToString(), document.Hash, rsaCryptokey, hasher, document.InvoiceNo);
                        AddError(result);
                    }
                }
            }
            #endregion

            #region Guias de Remessa
            // Same chaining rule as the invoices, applied to stock movements by MovementType and
            // DocumentNo.
            if (documents.MovementOfGoods != null)
            {
                for (var i = 0; i < documents.MovementOfGoods.StockMovement.Length; i++)
                {
                    var document = documents.MovementOfGoods.StockMovement[i];

                    var sequenceError = true;
                    if (i == 0 || document.MovementType != documents.MovementOfGoods.StockMovement[i - 1].MovementType ||
                        Convert.ToInt32(document.DocumentNo.Split('/')[1]) != Convert.ToInt32(documents.MovementOfGoods.StockMovement[i - 1].DocumentNo.Split('/')[1]) + 1)
                    {
                        sequenceError = false;
                    }

                    if (HashExists(document.Hash, document.DocumentNo) && (sequenceError || Convert.ToInt32(document.DocumentNo.Split('/')[1]) == 1))
                    {
                        BuildHash(toHash, document.DocumentDate, document.SystemEntryDate, document.DocumentNo, document.DocumentTotals.GrossTotal, sequenceError ? documents.MovementOfGoods.StockMovement[i - 1].Hash : string.Empty);

                        var result = IsHashValid(toHash.ToString(), document.Hash, rsaCryptokey, hasher, document.DocumentNo);
                        AddError(result);
                    }
                }
            }
            #endregion

            #region Documentos de Trabalho
            // Same chaining rule again, applied to work documents by WorkType and DocumentNumber,
            // with WorkDate as the document date.
            if (documents.WorkingDocuments != null)
            {
                for (var i = 0; i < documents.WorkingDocuments.WorkDocument.Length; i++)
                {
                    var document = documents.WorkingDocuments.WorkDocument[i];

                    var sequenceError = true;
                    if (i == 0 || document.WorkType != documents.WorkingDocuments.WorkDocument[i - 1].WorkType ||
                        Convert.ToInt32(document.DocumentNumber.Split('/')[1]) != Convert.ToInt32(documents.WorkingDocuments.WorkDocument[i - 1].DocumentNumber.Split('/')[1]) + 1)
                    {
                        sequenceError = false;
                    }

                    if (HashExists(document.Hash, document.DocumentNumber) && (sequenceError || Convert.ToInt32(document.DocumentNumber.Split('/')[1]) == 1))
                    {
                        BuildHash(toHash, document.WorkDate, document.SystemEntryDate, document.DocumentNumber, document.DocumentTotals.GrossTotal, sequenceError ? documents.WorkingDocuments.WorkDocument[i - 1].Hash : string.Empty);

                        var result = IsHashValid(toHash.ToString(), document.Hash, rsaCryptokey, hasher, document.DocumentNumber);
                        AddError(result);
                    }
                }
            }
            #endregion

            return errorMessages;
        }

        /// <summary>
        /// Records an error for a null or empty signature and returns false so the caller skips
        /// verification; it writes to errorMessages, so it only works after the batch
        /// ValidateSaftHash has created that list.
        /// </summary>
        private bool HashExists(string hash, string documentNo)
        {
            if (string.IsNullOrEmpty(hash))
            {
                AddError($"Erro dados: A assinatura do documento {documentNo} não existe.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Produces the document date (yyyy-MM-dd), the entry timestamp (yyyy-MM-ddTHH:mm:ss), the
        /// number, the total with exactly two decimals and the previous signature, joined by
        /// semicolons. Invariant culture keeps the decimal point a dot, so a total of 7.5 becomes
        /// "7.50", and a null previous signature becomes empty text.
        /// </summary>
        private void BuildHash(
            StringBuilder toHash,
            DateTime documentDate,
            DateTime systemEntryDate,
            string documentNo,
            decimal documentTotal,
            string hashAnterior)
        {
            toHash.Clear();
            toHash.AppendFormat(
                CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd};{1:yyyy-MM-ddTHH:mm:ss};{2};{3:0.00};{4}",
                documentDate,
                systemEntryDate,
                documentNo,
                documentTotal,
                hashAnterior);
        }

        /// <summary>
        /// Returning an empty string on success lets AddError ignore it. fileHash must be valid
        /// Base64, since Convert.FromBase64String throws on anything else, and the generated text
        /// is signed over as UTF-8 bytes with the SHA-1 object passed in.
        /// </summary>
        private string IsHashValid(string generatedHash, string fileHash, RSACryptoServiceProvider rsaCryptokey, object hasher, string documentNo)
        {
            byte[] textToHash = Encoding.UTF8.GetBytes(generatedHash);
            byte[] hash = Convert.FromBase64String(fileHash);

            if (!rsaCryptokey.VerifyData(textToHash, hasher, hash))
            {
                return $"Erro dados: A assinatura do documento {documentNo} é inválida.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Drops null, empty and whitespace messages, which is how a successful IsHashValid result
        /// is filtered out.
        /// </summary>
        private void AddError(string message)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                errorMessages.Add(message);
            }
        }
        #endregion

        #region Protected data
        /// <summary>
        /// The boolean is passed on as compressText to the overload below, together with the
        /// default password.
        /// </summary>
        public string ProtectString(string text, bool decompressText = false)
        {
            return ProtectString(text, defaultPassword, decompressText);
        }

        /// <summary>
        /// Before Base64, the output is AES-CBC over 8 random salt bytes followed by the UTF-8
        /// text, Deflate-compressed when asked. The random prefix makes repeated calls with the
        /// same text give different results. A 5-byte text becomes 13 bytes, is padded to 16 and
        /// comes back as 24 Base64 characters.
        /// </summary>
        public string ProtectString(string text, string password, bool compressText = false)
        {
            // Get the bytes of the string
            byte[] bytesPassword = Encoding.UTF8.GetBytes(password);
            // The 64-byte SHA-512 digest of the password, not the password itself, is the key
            // material passed to AES_Encrypt.
            byte[] bytesToBeEncrypted = SHA512.Create().ComputeHash(bytesPassword);

            byte[] bytesToCrypt = Encoding.UTF8.GetBytes(text);
            if (compressText)
            {
                bytesToCrypt = Compressor.Compress(bytesToCrypt);
            }

            // add salt
            var salt = GetRandomBytes();
            // The salt goes first so UnprotectString can drop a fixed GetSaltLength() bytes from
            // the front.
            var bytesToCryptWithSalt = new byte[salt.Length + bytesToCrypt.Length];
            for (var j = 0; j < salt.Length; j++)
            {
                bytesToCryptWithSalt[j] = salt[j];
            }

            for (var j = 0; j < bytesToCrypt.Length; j++)
            {
                bytesToCryptWithSalt[j + salt.Length] = bytesToCrypt[j];
            }

            bytesToCryptWithSalt = AES_Encrypt(bytesToCryptWithSalt, bytesToBeEncrypted);

            return Convert.ToBase64String(bytesToCryptWithSalt);
        }

        public string UnprotectString(string text, bool decompressText = false)
        {
            return UnprotectString(text, defaultPassword, decompressText);
        }

        /// <summary>
        /// Undoes ProtectString in reverse order: Base64-decode, decrypt under the SHA-512 of the
        /// password, drop the salt prefix, then inflate if asked. The password and the compression
        /// flag must be the ones used when protecting, or the text does not come back.
        /// </summary>
        public string UnprotectString(string text, string password, bool decompressText = false)
        {
            // Get the bytes of the string
            byte[] bytesPassword = Encoding.UTF8.GetBytes(password);

            using var sha512 = SHA512.Create();
            byte[] bytesToBeDecrypted = sha512.ComputeHash(bytesPassword);

            byte[] bytesEncrypted = Convert.FromBase64String(text);

            var bytesDecrypted = AES_Decrypt(bytesEncrypted, bytesToBeDecrypted);

            var saltSize = GetSaltLength();
            var stringBytes = new byte[bytesDecrypted.Length - saltSize];
            for (var i = 0; i < stringBytes.Length; i++)
            {
                stringBytes[i] = bytesDecrypted[i + saltSize];
            }

            if (decompressText)
            {
                stringBytes = Compressor.Decompress(stringBytes);
            }

            return Encoding.UTF8.GetString(stringBytes);
        }

        /// <summary>
        /// Derives a 32-byte key and then a 16-byte IV from the password bytes with PBKDF2 (1000
        /// iterations) and a fixed salt, so the same password always gives the same key and IV;
        /// AES_Decrypt repeats this derivation in the same order and must stay in step with it.
        /// </summary>
        private byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
        {
            byte[] encryptedBytes = null;

            // The salt bytes must be at least 8 bytes.
            var saltBytes = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            using (var ms = new MemoryStream())
            {
                using (var AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
                    AES.Key = key.GetBytes(AES.KeySize / 8);
                    AES.IV = key.GetBytes(AES.BlockSize / 8);

                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        // Closing the CryptoStream writes the final padded block, which is why ms
                        // is read only afterwards; ToArray still works on the MemoryStream once it
                        // is closed.
                        cs.Close();
                    }

                    encryptedBytes = ms.ToArray();
                }
            }

            return encryptedBytes;
        }

        /// <summary>
        /// Pushes the ciphertext through a decryptor in write mode; closing the CryptoStream
        /// processes the last block and removes the padding, leaving the salted plaintext.
        /// </summary>
        private byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
        {
            byte[] decryptedBytes = null;

            // The salt bytes must be at least 8 bytes.
            var saltBytes = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            using (var ms = new MemoryStream())
            {
                using (var AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
                    AES.Key = key.GetBytes(AES.KeySize / 8);
                    AES.IV = key.GetBytes(AES.BlockSize / 8);
                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        cs.Close();
                    }

                    decryptedBytes = ms.ToArray();
                }
            }

            return decryptedBytes;
        }

        /// <summary>
        /// Fills a buffer of GetSaltLength() bytes from the cryptographic random number generator.
        /// </summary>
        private byte[] GetRandomBytes()
        {
            byte[] bytes = new byte[GetSaltLength()];
            using (var generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(bytes);
            }

            return bytes;
        }

        /// <summary>
        /// Shared by GetRandomBytes and UnprotectString, so the prefix written and the prefix
        /// skipped always have the same size.
        /// </summary>
        private int GetSaltLength()
        {
            return 8;
        }
        #endregion

        #region Nested type: Compressor
        /// <summary>
        /// Raw Deflate data with no header; bytes from Compress must be read back with Decompress.
        /// </summary>
        public class Compressor
        {
            public static byte[] Compress(byte[] data)
            {
                var output = new MemoryStream();
                // The DeflateStream must be disposed before ToArray so its last block reaches
                // output; disposing it also closes output, and ToArray still works on a closed
                // MemoryStream.
                using (var dstream = new DeflateStream(output, CompressionLevel.Optimal))
                {
                    dstream.Write(data, 0, data.Length);
                }

                return output.ToArray();
            }

            public static byte[] Decompress(byte[] data)
            {
                var input = new MemoryStream(data);
                var output = new MemoryStream();
                using (var dstream = new DeflateStream(input, CompressionMode.Decompress))
                {
                    dstream.CopyTo(output);
                }

                return output.ToArray();
            }
        }
        #endregion

        #endregion
    }
}
