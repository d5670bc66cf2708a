/*
 * Declares hashing of a document's type, dates, number, billingNumberCode, gross total and
 * previous hash; stringToHash returns the text that was hashed.
 */
using EvneZo.Models;
using System;

namespace EvneZo.Interfaces
{
   public interface IHashGenerator
   {
      string GenerateHash(DocumentType documentType,
                          DateTime documentDate,
                          DateTime systemEntryDate,
                          int documentNumber,
                          string billingNumberCode,
                          decimal grossTotal,
                          string previousDocumentHash,
                          out string stringToHash);
   }
}
