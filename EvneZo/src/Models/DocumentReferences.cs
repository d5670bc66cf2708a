/*
 * Plain data record for a referenced document: type, date and number as text, name, total and
 * internal type.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
	public sealed class DocumentReferences
	{
		public string TypeId { get; set; }
		public string DocumentDate { get; set; }
		public string Number { get; set; }
		public string Name { get; set; }
		public decimal Total { get; set; }
		public InternalDocumentType InternalDocumentType { get; set; }
	}
}
