/*
 * Holds one document numbering series for an organization and device, with its code, active state,
 * end date, copy count, tax and paper settings and self-billing links. Code, IsActive, EndDate,
 * CopyNumber, IsTaxIncluded and PaperSizeId are stored through SetProperty, while the rest are
 * plain auto-properties. Paper size and document type are kept as integer ids and are turned into
 * enum values and display text on each read.
 */
using EvneZo.MVVM;
using System;

namespace EvneZo.Models {
	public sealed class BillingNumber : NotifyPropertyChanged {
		private int copyNumber;
		private int? paperSizeId;
		private string code;
		private bool isActive;
		private bool istaxincluded;
		private DateTime endDate;

		public int Id { get; set; }

		public int DeviceId { get; set; }

        public string Code {
			get { return code; }
			set { SetProperty(ref code, value); }
		}

		public string ATCode { get; set; }

		public string Description { get; set; }

		public int OrganizationId { get; set; }

		public bool IsActive {
			get {
				return isActive;
			}
			set {
				SetProperty(ref isActive, value);
			}
		}

		public int DocumentTypeId { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime EndDate {
			get {
				return endDate;
			}
			set {
				SetProperty(ref endDate, value);
			}
		}

		public int? DefaultPaymentMechanismId { get; set; }

		public int CopyNumber {
			get {
				return copyNumber;
			}
			set {
				SetProperty(ref copyNumber, value);
			}
		}

		public bool IsTaxIncluded {
			get {
				return istaxincluded;
			}
			set {
				SetProperty(ref istaxincluded, value);
			}
		}

		public bool IsPosVisible { get; set; }

		public bool CashVatSchema { get; set; }

		public int? PaperSizeId {
			get {
				return paperSizeId;
			}
			set {
				SetProperty(ref paperSizeId, value);
			}
		}

		public bool? CanUseDefaultCustomer { get; set; }

		public bool? DemoMode { get; set; }

		public bool SelfBillingIndicator { get; set; }

		public int? SelfBillingCustomerId { get; set; }

		public int? SelfBillingCustomerDeviceId { get; set; }

		public int? SelfBillingSupplierId { get; set; }
		
		public int? SelfBillingSupplierDeviceId { get; set; }

		public bool ManualDocuments { get; set; }

		public bool DuplicatedDocuments { get; set; }

		/// <summary>
		/// Parses the id's decimal text into the enum, and a null id gives null. Enum.Parse accepts
		/// a numeric string even when no member has that value, so an unknown id yields an unnamed
		/// enum value instead of an error. The setter writes back through PaperSizeId.
		/// </summary>
		public ReportPaperSizes? PaperSize {
			get {
				if (!PaperSizeId.HasValue)
					return null;

				return (ReportPaperSizes)Enum.Parse(typeof(ReportPaperSizes), PaperSizeId.ToString());
			}

			set {
				PaperSizeId = value is null ? (int?)null : (int)value.Value;
			}
		}

		/// <summary>
		/// Any value other than the three named sizes, including null, gives an empty string.
		/// </summary>
		public string PaperSizeString => PaperSize switch {
			ReportPaperSizes.A4 => "A4",
			ReportPaperSizes.A5 => "A5",
			ReportPaperSizes.Roll => "Rolo",
			_ => string.Empty
		};

		/// <summary>
		/// TryParse of an int's text always succeeds, so its ignored result never matters, and any
		/// DocumentTypeId, defined or not, becomes that numeric enum value.
		/// </summary>
		public DocumentType DocTypeId {
			get {
				Enum.TryParse(DocumentTypeId.ToString(), out DocumentType value);
				return value;
			}
		}

		/// <summary>
		/// For an undefined type id this is the number itself, because enum ToString falls back to
		/// the numeric text.
		/// </summary>
		public string DocTypeName => DocTypeId.ToString();

		public string HashCheck { get; set; }

		/// <summary>
		/// Returns the Portuguese display name, or an empty string when DocTypeId matches none of
		/// the listed codes.
		/// </summary>
		public string GetFullName() {
			return DocTypeId switch {
				DocumentType.FT => "Fatura",
				DocumentType.FS => "Fatura simplificada",
				DocumentType.FR => "Fatura-Recibo",
				DocumentType.ND => "Nota de débito",
				DocumentType.NC => "Nota de crédito",
				DocumentType.OR => "Orçamento",
				DocumentType.GT => "Guia de transporte",
				DocumentType.GR => "Guia de remessa",
				DocumentType.GA => "Guia de movimentação de activos próprios",
				DocumentType.GC => "Guia de consignação",
				DocumentType.GD => "Guia de devolução",
				DocumentType.RC => "Recibo IVA Caixa",
				DocumentType.RG => "Recibo geral",
				DocumentType.CM => "Consulta Mesa",
				DocumentType.NE => "Nota Encomenda",
				DocumentType.FC => "Fatura consignação",
				DocumentType.CC => "Crédito consignação",
				_ => string.Empty
			};
		}

		/// <summary>
		/// A null Code is shown as an empty string.
		/// </summary>
		public override string ToString() {
			return Code ?? "";
		}
	}
}
