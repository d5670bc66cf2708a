/*
 * Carries a document type with flags marking a document as manual or as a duplicate.
 */
namespace EvneZo.Models
{
    public sealed class ManualDocumentData
    {
        public DocumentType DocumentType { get; set; }

        public bool ManualDocument { get; set; }

        public bool DuplicateDocument { get; set; }
    }
}
