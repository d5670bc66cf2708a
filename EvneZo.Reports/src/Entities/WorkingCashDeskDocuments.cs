/*
 * Names a document type with the first and last document numbers of a range.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class WorkingCashDeskDocuments
    {
        public string Name { get; set; }
        public string InitialDocNo { get; set; }
        public string EndDocNo { get; set; }
    }
}
