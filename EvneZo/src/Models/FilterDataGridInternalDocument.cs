using System;
using System.Linq;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Filter values for the internal document grid: a date range, statuses (open 0, closed 1,
    /// canceled 2), integration state, an exact document number and a customer or supplier.
    /// </summary>
    public sealed class FilterDataGridInternalDocument : NotifyPropertyChanged
    {
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public string DocumentNumber { get; set; }
        public string Number { get; set; }
        public bool showStatusOpen { get; set; }
        public bool showStatusClosed { get; set; }
        public bool showStatusCanceled { get; set; }
        public bool showOnlyIntegrated { get; set; }
        public bool showOnlyNotIntegrated { get; set; }
        public int? CustomerId { get; set; }
        public int? CustomerDeviceId { get; set; }
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }

        /// <summary>
        /// Reduces DocumentNumber to the number itself, for an exact match on the Number column:
        /// a full reference such as "DI A/12" keeps what follows the last '/', and only its digits
        /// stay ("12"). Text with no digits becomes null. Returns the new value.
        /// </summary>
        public string ClearDocumentNumber()
        {
            if (!string.IsNullOrWhiteSpace(DocumentNumber))
            {
                var number = DocumentNumber.Substring(DocumentNumber.LastIndexOf('/') + 1);
                var digits = new string(number.Where(char.IsDigit).ToArray());
                DocumentNumber = digits.Length > 0 ? digits : null;
            }

            return DocumentNumber;
        }
    }
}
