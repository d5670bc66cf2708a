/*
 * A payment-terms record whose equality depends only on its Id and DeviceId pair. Code, days and
 * discount play no part in it.
 */
using System;

namespace EvneZo.Models {
	public sealed class BillingSettlement {
		public int Id { get; set; }

		public int DeviceId { get; set; }

		public int OrganizationId { get; set; }

		public string Code { get; set; }

		public int? PaymentInDays { get; set; }

		public decimal? Discount { get; set; }

		public override string ToString() {
			return Code;
		}

		public override bool Equals(object obj) {
			var b = obj as BillingSettlement;
			if (b == null)
				return false;
			return Id == b.Id && DeviceId == b.DeviceId;
		}

		public override int GetHashCode() {
			// Hashes the text "Id.DeviceId", so Id 12 and DeviceId 3 give "12.3" and equal pairs
			// hash alike.
			return StringComparer.Ordinal.GetHashCode(string.Format("{0}.{1}",Id,DeviceId));
		}
	}
}
