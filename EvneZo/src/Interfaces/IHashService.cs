/*
 * Declares SAF-T hash checks, for one document against a previous hash or across SourceDocuments,
 * and string protection with or without a password.
 */
using EvneZo.Models;
using EvneZo.Models.SaftV4;
using System.Collections.Generic;

namespace EvneZo.Interfaces
{
    public interface IHashService
    {
        string ValidateSaftHash(DocumentHeader document, string previousHash);
        IEnumerable<string> ValidateSaftHash(SourceDocuments documents);
        /// <summary>
        /// Each ProtectString overload has an UnprotectString counterpart with matching parameters.
        /// </summary>
        string ProtectString(string text, bool decompressText = false);
        string ProtectString(string text, string password, bool compressText = false);
        string UnprotectString(string text, bool decompressText = false);
        string UnprotectString(string text, string password, bool decompressText = false);
    }
}
