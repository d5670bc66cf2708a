/*
 * Models one bindable line of a billing document and the static helpers that fill such a line from
 * a product, a customer and the VAT and exemption tables. Setters for price, quantity, discounts
 * and VAT rate recompute the retention, call the Edited callback and raise change notifications
 * for the computed Total and QtFormat. EndEdit recomputes Quantity from the dimension fields
 * before handing the line to OnEndEdit. GetProductBillingInfoForCustomer sets Product first, then
 * calls GetProductVatInfo, then picks price and discount. The Get* amount methods derive tax base,
 * VAT, discount and retention amounts, most of them rounded with AccountRounding to DecimalPlaces.
 */
using EvneZo.MVVM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
	public sealed class DocumentLine : NotifyPropertyChanged, IEditableObject
	{	
		/// <summary>
		/// UpdateRetention applies a retention tax only when Product.TypeId equals this value.
		/// </summary>
		private const int ServiceProductTypeId = 2;

		private decimal vatPercentage;
		private decimal? retention;
		private decimal? retentionValue;
		private decimal unitPrice;
		private decimal quantity;
		private decimal discount;
		private decimal? discount2;
		private string serialNumber;
		private string productName;
		private string associatedDocName;
		private string description;
		private string productlot;
		private bool isSelected;
		private decimal maxCorrectionValue;
		private decimal maxQuantity;
		private decimal returnQuantity;
		private decimal maxReceiptValue;
		private string qtFormat;
		private int rowNumber;
		private string stringFormat;
		private Vat vat;
		private RetentionTax retentionTax;

		public override string ToString()
		{
			return ProductName ?? "";
		}

		public int Id { get; set; }
		public int DeviceId { get; set; }
		public string Description
		{
			get => description;
			set => SetProperty(ref description, value);
		}
		public decimal CorrectiveValue { get; set; }
		public decimal CorrectiveQuantity { get; set; }
		/// <summary>
		/// Motivo correcção documento.
		/// </summary>
		public string Reason { get; set; }
		public decimal PaidValue { get; set; }
		public decimal PaidQuantity { get; set; }
		public int? AssociatedDocId { get; set; }
		public int? AssociatedDocLineId { get; set; }
		public int? AssociatedDocDeviceId { get; set; }
		public int? AssociatedDocLineDeviceId { get; set; }
		public bool? IsCorretionLine { get; set; }
		public string GroupName { get; set; }
		public string Color { get; set; }
		public string Size { get; set; }
		public decimal BilliedQuantity { get; set; }

		public string ProductLot
		{
			get => productlot;
			set => SetProperty(ref productlot, value);
		}

		public string MeasureUnit { get; set; }
		public decimal? Length { get; set; }
		public decimal? Width { get; set; }
		public decimal? Height { get; set; }
		public decimal? Radius { get; set; }
		
		public decimal? Qt { get; set; }
		public int MenuParentId { get; set; }
		public int MenuParentDeviceId { get; set; }
		public Guid MenuId { get; set; }
		public int? PendingLineId { get; set; }
		public string FormatNumber { get; set; }
		public string AssociatedDocName
		{
			get => associatedDocName;
			set => SetProperty(ref associatedDocName, value);
		}
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public DateTime? AssociatedDocDate { get; set; }
		public ProductCategories Category { get; set; }
		public SubCategories SubCategory { get; set; }
		/// <summary>
		/// Propriedade para definir utilizar unha linha mais simples sem valores para adicionar não editaveis alem dos normais (quantidade, preço, desconto, etc).
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public bool UseSimpleLine { get; set; }

		/// <summary>
		/// Print state of the line at its preparation area; blank until the line is printed there.
		/// </summary>
		public string PrintStatus { get; set; }

		/// <summary>
		/// Marks a surcharge line, which is not sent to the preparation areas.
		/// </summary>
		public bool? IsSurcharge { get; set; }

		/// <summary>
		/// formatado no formato caso esteja definido caso contrario utiliza as casas decimais do produto
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public string QtFormat 
		{ 
			get
			{
				// Rebuilt on every read from Quantity and DecimalPlaces, so a value given to the
				// setter only raises a notification and is replaced on the next get; with Quantity
				// 3.5 and DecimalPlaces 2 the result is "Q: 3.50", with the current culture's
				// separator.
				qtFormat = string.Format(CultureInfo.CurrentCulture, "Q: {0}", Quantity.ToString(string.Format("N{0}", DecimalPlaces), CultureInfo.CurrentCulture));
				return qtFormat;
			}
			set => SetProperty(ref qtFormat, value);
		}
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public int RowNumber
		{ 
			get => rowNumber;
			set => SetProperty(ref rowNumber, value);
		}

		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public Action<DocumentLine> OnEndEdit { get; set; }

		/// <summary>
		/// No snapshot is taken, so edits go straight into the properties and CancelEdit has
		/// nothing to restore.
		/// </summary>
		public void BeginEdit()
		{
		}

		public void EndEdit()
		{
			// Quantity is recomputed through its setter before OnEndEdit runs, so the handler sees
			// the dimension-based quantity, with retention, Edited and Total already updated.
			Quantity = CalculateQuantity(Quantity, Length, Width, Height, Qt);
			OnEndEdit?.Invoke(this);
		}

		public void CancelEdit()
		{
		}

		/// <summary>
		/// Calcula a quantidade pelo QT , Largura, compirmento, Altura
		/// </summary>
		public static decimal CalculateQuantity(decimal defaultValue, decimal? length, decimal? width, decimal? height, decimal? qt)
		{
			// A lifted comparison with a null operand is false, so any null or non-positive
			// dimension skips that branch; qt 2, length 3, width 4, height 5 gives 120, height
			// null gives 24, width null returns defaultValue. Height counts only when length and
			// width are also positive.
			if (qt > 0 && length > 0 && height > 0 && width > 0)
			{
				return (decimal)qt * (decimal)length * (decimal)height * (decimal)width;
			}
			else if (qt > 0 && length > 0 && width > 0)
			{
				return (decimal)qt * (decimal)length * (decimal)width;
			}
			else
			{
				return defaultValue;
			}
		}

        #region Derived
        public DateTime LineDate { get; set; }
		public int? ProductId { get; set; }
		public int? ProductDeviceId { get; set; }
		public int DocumentId { get; set; }
		public int DocumentDeviceId { get; set; }
		public string UserId { get; set; }
		public int VatsHistoryId { get; set; }
		public string VatCode { get; set; }
		public int VatCountryId { get; set; }
		public int VatRegionId { get; set; }
		public string VatExceptionReason { get; set; }
		public string VatExceptionCode { get; set; }
		public string ProductName
		{
			get => productName;
			set => SetProperty(ref productName, value);
		}
		public string ProductCode { get; set; }
		public string ProductSerialNumber
		{
			get => serialNumber;
			set => SetProperty(ref serialNumber, value);
		}
		public decimal VATPercentage
		{
			get => vatPercentage;
			// UpdateRetention may itself assign Retention, whose setter also invokes Edited, so
			// one assignment here can fire Edited more than once.
			set
			{
				SetProperty(ref vatPercentage, value);
				UpdateRetention();
				this.Edited?.Invoke(this);
			}
		}
		public decimal? Retention
		{
			get => retention;
			set
			{
				// Does not call UpdateRetention, because UpdateRetention assigns this property.
				SetProperty(ref retention, value);
				this.Edited?.Invoke(this);
			}
		}

		public decimal? RetentionValue
		{
			get => retentionValue;
			set => SetProperty(ref retentionValue, value);
		}

		public string RetentionCode { get; set; }
		public string RetentionType { get; set; }
		public decimal UnitPrice
		{
			get => unitPrice;
			set
			{
				// Total is computed and has no setter, so its change notification is raised by
				// hand here and in the other setters it depends on.
				SetProperty(ref unitPrice, value);
				UpdateRetention();
				this.Edited?.Invoke(this);
				OnPropertyChanged("Total");
			}
		}
		public decimal Quantity
		{
			get => quantity;
			set
			{
				// Also notifies QtFormat, whose text is built from Quantity.
				SetProperty(ref quantity, value);
				UpdateRetention();
				this.Edited?.Invoke(this);
				OnPropertyChanged("QtFormat");
				OnPropertyChanged("Total");
			}
		}
		public decimal Discount
		{
			get => discount;
			set
			{
				SetProperty(ref discount, value);
				UpdateRetention();
				this.Edited?.Invoke(this);
				OnPropertyChanged("Total");
			}
		}
		public string StringFormat
		{
			get => stringFormat;
			set => SetProperty(ref stringFormat, value);
		}
		public decimal? Discount2
		{
			get => discount2;
			set
			{
				SetProperty(ref discount2, value);
				UpdateRetention();
				this.Edited?.Invoke(this);
				OnPropertyChanged("Total");
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public decimal DiscountManual { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public decimal DiscountValue { get; set; }

		public void UpdateDiscountByValue(decimal value)
		{
			// Turns an amount off the unit price into a percentage; it does nothing when UnitPrice
			// is zero or smaller than value. UnitPrice 20 and value 5 gives 100 * (1 - 15/20) =
			// 25.
			if (UnitPrice > 0 && UnitPrice >= value)
			{
				this.DiscountValue = value;
				this.Discount = 100 * (1 - ((this.UnitPrice - this.DiscountValue) / this.UnitPrice));
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public decimal Total
		{
			get
			{
				// A null Discount2 counts as 0% and the two discounts compound; 2 × 10 with 10%
				// and 5% gives 20 × 0.9 × 0.95 = 17.10 when DecimalPlaces is 2. Unlike GetTaxBase,
				// it uses the unrounded price and quantity.
				return AccountRounding.Round((Quantity * UnitPrice) * (1 - (Discount * 0.01M)) * (1 - (Discount2.GetValueOrDefault() * 0.01M)), DecimalPlaces);
			}
		}
		/// <summary>
		/// Called by the setters that change amounts, VAT or selection, so owners can recalculate
		/// totals.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public Action<DocumentLine> Edited { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public bool OnUpdate { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public Product Product { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public VatHistory VatHistory { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public string ProductType { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public Vat Vat
		{
			get => vat;
			// Copies code, country and region and takes the VatHistory with no EndDate; setting
			// VATPercentage then triggers the retention update and Edited. With a null Vat or null
			// VatHistory, only the backing field changes and the copied fields keep their old
			// values.
			set
			{
				SetProperty(ref vat, value);
				if (vat != null && vat.VatHistory != null)
				{
					this.VatCode = vat.Code;
					this.VatCountryId = vat.CountryId;
					this.VatRegionId = vat.RegionId;
					this.VatHistory = vat.VatHistory.FirstOrDefault(c => c.EndDate == null);
					if (this.VatHistory != null)
					{
						this.VATPercentage = this.VatHistory.Tax;
					}
				}
			}
		}
		[Newtonsoft.Json.JsonIgnore]
		[JsonIgnore]
		public RetentionTax RetentionTax {
			get => retentionTax; 
			set
			{
				// The retention is recalculated as soon as a new tax is assigned.
				this.SetProperty(ref this.retentionTax, value);
				this.UpdateRetention();
			}
		}

		public void UpdateRetention()
		{
			// Lines with a positive Id keep their stored retention, whatever later changes occur
			// to price, quantity or discounts.
			if (Id > 0)
			{
				return;
			}

			// Needs a positive tax and a product of the type in ServiceProductTypeId; otherwise
			// all four retention fields are cleared. UnitPrice 100, Quantity 1, no discounts and a
			// 25% tax give RetentionValue 25.00.
			if (retentionTax != null && retentionTax.Tax > 0 && this.Product != null && this.Product.TypeId == ServiceProductTypeId) 
			{
				this.Retention = retentionTax.Tax;
				this.RetentionValue = AccountRounding.Round(UnitPrice * Quantity * (1 - (Discount * 0.01m)) * (1 - (Discount2.GetValueOrDefault() * 0.01m)) * retentionTax.Tax * 0.01m, this.DecimalPlaces);
				this.RetentionType = retentionTax.RetentionType;
				this.RetentionCode = retentionTax.RetentionCode;
			}
			else
			{
				this.Retention = null;
				this.RetentionValue = null;
				this.RetentionType = null;
				this.RetentionCode = null;
			}
		}

		public string ManualDocumentNumber { get; set; }
		public DateTime? ManualDocumentDate { get; set; }
		/// <summary>
		/// Selecting a line also invokes Edited, so owners can react to selection changes the same
		/// way as to amount changes.
		/// </summary>
		public bool IsSelected
		{
			get => isSelected;
			set
			{
				SetProperty(ref isSelected, value);
				this.Edited?.Invoke(this);
			}
		}
		public decimal MaxCorrectionValue
		{
			get => maxCorrectionValue;
			set => SetProperty(ref maxCorrectionValue, value);
		}

		public decimal MaxQuantity
		{
			get => maxQuantity;
			set => SetProperty(ref maxQuantity, value);
		}

		public decimal MaxReceiptValue
		{
			get => maxReceiptValue;
			set => SetProperty(ref maxReceiptValue, value);
		}

		public decimal ReturnQuantity
		{
			get => returnQuantity;
			set => SetProperty(ref returnQuantity, value);
		}

		/// <summary>
		/// código de barras do produto vendido.
		/// </summary>
		public string ProductBarcode { get; set; }
		/// <summary>
		/// Used both for the quantity format and for rounding money amounts;
		/// GetProductBillingInfoForCustomer replaces it with the product's QuantityDecimalPlaces
		/// when that is positive.
		/// </summary>
		public int DecimalPlaces { get; set; } = 2;
		public decimal GetUnitPrice()
		{
			return AccountRounding.Round(this.UnitPrice, this.DecimalPlaces);
		}

		public decimal GetQuantity()
		{
			return AccountRounding.Round(this.Quantity, this.DecimalPlaces);
		}
		/// <summary>
		/// Obter iva total da linha.
		/// </summary>
		public decimal GetVatValue()
		{
			// VAT is taken on the already rounded tax base and rounded again; a base of 17.10 at
			// 23% gives 3.933, which becomes 3.93 with 2 places.
			return AccountRounding.Round(this.GetTaxBase() * this.VATPercentage * 0.01m, this.DecimalPlaces);
		}

		/// <summary>
		/// Obter a base de iva total da linha.
		/// </summary>
		public decimal GetTaxBase()
		{
			// Built from the rounded price and quantity, so it can differ from Total when
			// UnitPrice or Quantity carries more decimals than DecimalPlaces.
			return AccountRounding.Round(this.GetUnitPrice() * this.GetQuantity() * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m)), this.DecimalPlaces);
		}

		/// <summary>
		/// Obter o valor da linha do desconto consoante a opção se é preço com ou sem iva.
		/// </summary>
		/// <param name="isTaxIncluded">indica se deve retornar na base ou não do iva total da linha.</param>
		public decimal GetDiscountAmount(bool isTaxIncluded)
		{
			// Gross and discounted amounts are each rounded to a fixed 2 places before
			// subtracting. When isTaxIncluded is false the difference is grossed up by the VAT
			// rate: price 10, quantity 2, 10% off and 23% VAT give (20 - 18) × 1.23 = 2.46.
			return AccountRounding.Round(isTaxIncluded == true ?
				AccountRounding.Round(this.GetUnitPrice() * this.GetQuantity(), 2) -
					AccountRounding.Round(this.GetUnitPrice() * this.GetQuantity() * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m)), 2) :
				((AccountRounding.Round(this.GetUnitPrice() * this.GetQuantity(), 2) -
				AccountRounding.Round(this.GetUnitPrice() * this.GetQuantity() * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m)), 2)) * (1 + (this.VATPercentage * 0.01m)))
				, this.DecimalPlaces);
		}
		/// <summary>
		/// Obter o valor da linha do desconto sem iva.
		/// </summary>
		public decimal GetDiscountAmountNoTax(bool isTaxIncluded)
		{
			// Discount and Discount2 compound, and a null Discount2 counts as 0%.
			// Example: 100 with 10% and null Discount2 gives 10.00.
			return AccountRounding.Round(isTaxIncluded == true ?
				(this.UnitPrice * this.Quantity / (1 + this.VATPercentage / 100)) * (1 - (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m))) :
				(this.UnitPrice * this.Quantity) * (1 - (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m))), 2);
		}

		/// <summary>
		/// Obter o valor da linha sem iva consoante a opção para preço com ou sem iva.
		/// </summary>
		public decimal GetAmount(bool isTaxIncluded)
		{
			// Unrounded; with tax included the discounted amount is divided by 1 + VAT%, so 2 ×
			// 12.30 at 23% VAT gives 24.60 / 1.23 = 20.
			return isTaxIncluded == true ?
				(this.UnitPrice * this.Quantity) * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m)) / (1 + this.VATPercentage * 0.01m) :
				(this.UnitPrice * this.Quantity) * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m));
		}

		/// <summary>
		/// Obter o valor da linha de retenção consoante a opção se é preço com ou sem iva.
		/// </summary>
		public decimal GetRetentionTotal(bool isTaxIncluded)
		{
			// A null, zero or negative Retention gives 0; otherwise the retention rate is applied
			// to the net-of-VAT discounted amount without rounding, so a net 100 at 25% gives 25.
			if (this.Retention.HasValue == false || Retention.Value <= 0)
			{
				return 0;

			}
			if (isTaxIncluded == true)
			{
				return ((this.UnitPrice * this.Quantity) * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m)) / (1 + this.VATPercentage * 0.01m)) * this.Retention.Value * 0.01m;

			}
			else
			{
				return ((this.UnitPrice * this.Quantity) * (1 - (this.Discount * 0.01m)) * (1 - (this.Discount2.GetValueOrDefault() * 0.01m))) * this.Retention.Value * 0.01m;
			}
		}
		/// <summary>
		/// Devolve o produto envelopado numa linha de documento de forma a poder imprimir.
		/// </summary>
		/// <param name="product">Produto que será envelopado na linha do documento</param>
		public static void GetProductBillingInfoForCustomer(ref DocumentLine line, Customer customer, Product product, IEnumerable<Vat> vats, IEnumerable<TaxExemption> taxExemptions, ProductTempVat productTempVat, DocumentType documentType)
		{
			// Product is set before any amount setter runs, so the UpdateRetention calls they
			// trigger can check the product type.
			line.Product = product;
			line.ProductId = product.Id;
			line.ProductDeviceId = product.DeviceId;
			line.ProductCode = product.Code;
			line.Description = product.Description;
			// A zero QuantityDecimalPlaces leaves the line's current DecimalPlaces, 2 by default.
			if (product.QuantityDecimalPlaces > 0)
			{
				line.DecimalPlaces = product.QuantityDecimalPlaces;
			}

			if (string.IsNullOrWhiteSpace(product.POSName))
			{
				line.ProductName = product.Name;
			}
			else
			{
				line.ProductName = product.POSName;
			}

			// VAT is resolved first so VATPercentage is in place when UnitPrice and Discount
			// trigger the retention update.
			GetProductVatInfo(ref line, customer, product, vats, taxExemptions, productTempVat, documentType);
			decimal discount = 0m;
			// ProductTempVat's PVP1 takes precedence over the product's unit price when present; a
			// customer price list can replace it, GD documents use the purchase price instead, and
			// a commission is applied on top of whichever was chosen, so 10 with a 5% commission
			// becomes 10.50.
			decimal unitPrice = productTempVat?.PVP1 ?? product.UnitPrice;

			// Enum values ordered after ProductPrice.UnitPrice are resolved by ExtractPrice.
			if (customer != null && customer.UsePrice > ProductPrice.UnitPrice)
			{
				unitPrice = ExtractPrice((ProductPrice)customer.UsePrice, product, productTempVat);
			}

			if (documentType == DocumentType.GD)
			{
				unitPrice = product.PurchasePrice.GetValueOrDefault();
			}

			if (customer != null && customer.ComissionPercent > 0)
			{
				unitPrice = unitPrice * (decimal.One + (customer.ComissionPercent * 0.01m)).GetValueOrDefault();
			}

			// The customer's discount, or 0, replaces any discount the line already had.
			if (customer != null && customer.DiscountPercent.GetValueOrDefault() > 0)
			{
				discount = customer.DiscountPercent.Value;
			}

			line.UnitPrice = unitPrice;
			line.Discount = discount;
			// A quantity already set on the line is kept; QuantityToBill only fills a zero
			// quantity.
			if (product.QuantityToBill != null && line.Quantity == 0)
			{
				line.Quantity = product.QuantityToBill.Value;
			}
		}

		/// <summary>
		/// Obter o preço de acordo com a opção definida na configuração do produto.
		/// </summary>
		private static decimal ExtractPrice(ProductPrice productPrice, Product product, ProductTempVat productTempVat)
		{
			// A non-null ProductTempVat price wins over the product's; null product prices and
			// unlisted enum values give 0.
			return productPrice switch
			{
				ProductPrice.PurchasePrice => product.PurchasePrice.GetValueOrDefault(),
				ProductPrice.Pvp2 => productTempVat?.PVP2 ?? product.PVP2.GetValueOrDefault(),
				ProductPrice.Pvp3 => productTempVat?.PVP3 ?? product.PVP3.GetValueOrDefault(),
				ProductPrice.Pvp4 => productTempVat?.PVP4 ?? product.PVP4.GetValueOrDefault(),
				ProductPrice.Pvp5 => productTempVat?.PVP5 ?? product.PVP5.GetValueOrDefault(),
				ProductPrice.Pvp6 => productTempVat?.PVP6 ?? product.PVP6.GetValueOrDefault(),
				ProductPrice.UnitPrice => productTempVat?.PVP1 ?? product.UnitPrice,
				_ => decimal.Zero,
			};
		}

		/// <summary>
		/// Obtém o IVA do produto para cobrar.
		/// A ordem é a seguinte - se o cliente estiver isento de iva (logo é cobrado
		/// com base na isenção que estiver definido num dos seus atributos), 
		/// depois se o produto estiver isento (obtém o IVA do produto).
		/// </summary>
		public static void GetProductVatInfo(ref DocumentLine line, Customer customer, Product product, IEnumerable<Vat> vats, IEnumerable<TaxExemption> taxExemptions, ProductTempVat productTempVat, DocumentType documentType)
		{
			// Later steps override earlier ones: GC/FC or the customer's exemption first, then the
			// product's exemption, then ProductTempVat, which outside GC/FC replaces an exemption
			// only with its own. A period is current when its EndDate is
			// null or not yet past.
			VatHistory vatHistory = null;
			Vat currentVat = null;

			// With either list null the line's VAT fields are left unchanged.
			if (vats == null || taxExemptions == null)
			{
				return;
			}

			// GC and FC documents always take the first current zero-rate period from any Vat,
			// with the exemption coded "M99"; the exemption text and code are written onto that
			// VatHistory instance inside vats itself.
			if (documentType == DocumentType.GC || documentType == DocumentType.FC)
			{
				var taxExemption = taxExemptions.FirstOrDefault(c => string.Equals(c.Code, "M99", StringComparison.OrdinalIgnoreCase));
				vatHistory = vats.SelectMany(c => c.VatHistory).FirstOrDefault(c => c.Tax == 0 && DateTime.Now <= (c.EndDate ?? DateTime.Now));
				vatHistory.ExemptionDetails = taxExemption?.BillingDetail;
				vatHistory.ExemptionCode = taxExemption?.Code;
				currentVat = vats.FirstOrDefault(c => c.Id == vatHistory.VatId);
			}
			else
			{
				if (customer?.TaxExemptionId > 0)
				{
					var taxExemption = taxExemptions.FirstOrDefault(c => c.Id == customer.TaxExemptionId.GetValueOrDefault());
					vatHistory = vats.SelectMany(c => c.VatHistory).FirstOrDefault(c => c.Tax == 0 && DateTime.Now <= (c.EndDate ?? DateTime.Now));
					vatHistory.ExemptionDetails = taxExemption?.BillingDetail;
					vatHistory.ExemptionCode = taxExemption?.Code;
					currentVat = vats.FirstOrDefault(c => c.Id == vatHistory.VatId);
				}
				// A product exemption replaces any customer exemption, using the zero-rate current
				// period of the product's own Vat.
				if (product.TaxExemptionId.GetValueOrDefault() > 0)
				{
					currentVat = vats.FirstOrDefault(c => c.Id == product.VatId);
					vatHistory = currentVat.VatHistory.FirstOrDefault(c => c.Tax == 0 && DateTime.Now <= (c.EndDate ?? DateTime.Now));
					var taxExemption = taxExemptions.FirstOrDefault(c => c.Id == product.TaxExemptionId.GetValueOrDefault());
					vatHistory.ExemptionDetails = taxExemption?.BillingDetail;
					vatHistory.ExemptionCode = taxExemption?.Code;
				}
			}
			// Without an exemption, the product's own Vat is used.
			if (currentVat == null)
			{
				currentVat = vats.FirstOrDefault(c => c.Id == product.VatId);
			}

			// When ProductTempVat has no exemption of its own, only currentVat changes here and
			// the period is chosen below.
			if (productTempVat != null && documentType != DocumentType.GC && documentType != DocumentType.FC && (vatHistory == null || productTempVat.TaxExemptionId.GetValueOrDefault(0) > 0))
			{
				currentVat = vats.FirstOrDefault(c => c.Id == productTempVat.VatId);
				if (productTempVat.TaxExemptionId.GetValueOrDefault(0) > 0)
				{
					vatHistory = currentVat.VatHistory.FirstOrDefault(c => c.Tax == 0 && DateTime.Now <= (c.EndDate ?? DateTime.Now));
					var taxExemption = taxExemptions.FirstOrDefault(c => c.Id == productTempVat.TaxExemptionId.GetValueOrDefault(0));
					vatHistory.ExemptionDetails = taxExemption?.BillingDetail;
					vatHistory.ExemptionCode = taxExemption?.Code;
				}
			}
			if (vatHistory == null && currentVat != null && currentVat.VatHistory != null)
			{
				// Takes the first current period of the chosen Vat, whatever its rate.
				vatHistory = currentVat.VatHistory.FirstOrDefault(c => DateTime.Now <= (c.EndDate ?? DateTime.Now));
			}
			if (vatHistory != null)
			{
				// Writes the backing field directly, so the Vat setter's own period lookup does
				// not replace the chosen history; VATPercentage still goes through its setter.
				// When no period was found the line is left as it was.
				line.vat = currentVat;
				line.VatHistory = vatHistory;
				line.VATPercentage = vatHistory.Tax;
				line.VatExceptionReason = vatHistory.ExemptionDetails;
				line.VatExceptionCode = vatHistory.ExemptionCode;
				line.VatsHistoryId = vatHistory.Id;
				line.VatCode = currentVat.Code;
				line.VatCountryId = currentVat.CountryId;
				line.VatRegionId = currentVat.RegionId;
			}
		}

		#endregion Derived
	}

	/// <summary>
	/// Plain data record for a linked document: its ids, name and date, with no change
	/// notification.
	/// </summary>
	public class AssociatedDocuments
	{
		public int Id { get; set; }
		public int DeviceId { get; set; }
		public string AssociatedDocName { get; set; }
		public DateTime DocumentDate { get; set; }
	}
}
