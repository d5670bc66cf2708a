/*
 * Carries the result of registering a document: keys for the document and the pending document,
 * each an id plus a device id, a return code, message and date, optional status-change code,
 * message and date, and a boolean flag for each code.
 */
using System;
using System.Net.Http;

namespace EvneZo.Models.WebServiceAT
{
    public sealed class RegisterInvoiceResponse
    {
        public int DocumentId { get; set; }
        public int DocumentDeviceId { get; set; }
        public int PendingDocumentId { get; set; }
        public int PendingDocumentDeviceId { get; set; }
        public int ReturnCode { get; set; }
        public string ReturnMessage { get; set; }
        public DateTime ReturnDate { get; set; }
        public int? ChangeStatusReturnCode { get; set; }
        public string ChangeStatusReturnMessage { get; set; }
        public DateTime? ChangeStatusReturnDate { get; set; }
        public bool ReturnCodeOk { get; set; }
        public bool ChangeStatusReturnCodeOk { get; set; }
    }
}
