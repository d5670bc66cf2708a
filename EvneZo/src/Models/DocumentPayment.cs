/*
 * Holds one document's share of a payment with its totals and lines; TotalToPay and Selected raise
 * change notifications so bound views refresh. BeginEdit and CancelEdit do nothing, and EndEdit
 * only forwards the payment to the OnEndEdit callback, so edits take effect immediately.
 */
using EvneZo.MVVM;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EvneZo.Models
{
	public sealed class DocumentPayment : NotifyPropertyChanged, IEditableObject
	{
		private decimal totalToPay;
		private bool selected;

		public int DocumentId { get; set; }
		public int DocumentDeviceId { get; set; }
		public string Document { get; set; }
		public DateTime Date { get; set; }
		public decimal Total { get; set; }
		public decimal ReceiptTotal { get; set; }
		public decimal PaymentPending { get; set; }
		public decimal TotalToPay
		{
			get => totalToPay; 
			set => SetProperty(ref totalToPay, value);
		}
		public bool Selected
		{
			get => selected; 
			set => SetProperty(ref selected, value);
		}
		public bool IsTaxIncluded { get; set; }
		public IList<DocumentLine> Lines { get; set; }
        public Action<DocumentPayment> OnEndEdit { get; set; }

		public void BeginEdit()
		{
		}

		public void EndEdit()
		{
			this.OnEndEdit?.Invoke(this);
		}

		public void CancelEdit()
		{
		}
	}
}
