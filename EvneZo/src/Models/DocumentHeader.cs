/*
 * Models a sales document header and computes its VAT, withholding and totals from its
 * DocumentLines, then formats the fiscal identifiers printed or encoded on the document.
 * GetTaxSummary and GetRetentionSummary group the lines by rate, either backing VAT out of
 * tax-inclusive prices or adding up the line-level amounts when prices exclude tax.
 * UpdateTotalsSummary folds those summaries into the notifying totals (AffectedValue, Discount,
 * VATValue, WithholdingValue, Total). GetATQrCode builds the QR text from the same summaries, but
 * it reads the stored VATValue and Total, so UpdateTotalsSummary should run first. HashString,
 * BillingNumber and Organization must be set before the hash, ATCUD and QR helpers are called.
 */
using Newtonsoft.Json;
using EvneZo.Models.Ecommerce;
using EvneZo.Models.WebServiceAT;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    /// <summary>
    /// Documento de venda
    /// </summary>
    public sealed class DocumentHeader : EvneZo.MVVM.NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties whose setters go through SetProperty, so that bound
        /// views get a change notification when the value differs.
        /// </summary>
        private decimal total;
        private decimal vatValue;
        private decimal affectedValue;
        private decimal discount;
        private decimal? withholdingValue;
        private DateTime documentDate;
        private BillingNumber billingNumber;
        private string customerTaxID;
        private DocumentStatus status;
        private string customerName;
        private DocumentHeader associatedDocument;
        private string sellerId;
        private decimal? sellerCommission;
        private TransportDocument transport;
        /// <summary>
        /// Backs Seller, whose setter also copies the user's id and commission into SellerId and
        /// SellerCommission.
        /// </summary>
        private User seller;
        private DateTime minDocumentDate;

        /// <summary>
        /// Construtor
        /// </summary>
        public DocumentHeader()
        {
            // Only DocumentLines is created here, so the summary methods can call Any() on a new
            // instance; Settlements and the other collections start as null.
            DocumentLines = new List<DocumentLine>();
        }

        /// <summary>
        /// Id do documento
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Id do dispositivo
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Id da cache
        /// </summary>
        public Guid? CacheId { get; set; }

        /// <summary>
        /// Número do documento
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Tipo do documento
        /// </summary>
        public DocumentType TypeId { get; set; }

        /// <summary>
        /// Determina se é um documento com a taxa de iva incluida no valor do item
        /// </summary>
        public bool IsTaxIncluded { get; set; }

        /// <summary>
        /// Número de casas decimais do cabeçalho do documento
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Número de casas decimais na linha do documento
        /// </summary>
        public int DecimalPlacesTaxes { get; set; }
        public DateTime SystemEntryDate { get; set; }

        public DateTime SystemHashDate { get; set; }

        /// <summary>
        /// Lista de Items do documento
        /// </summary>
        public IList<DocumentLine> DocumentLines { get; set; }

        /// <summary>
        /// Liquidações do documento
        /// </summary>
        public IList<BillingDocumentSettlement> Settlements { get; set; }

        /// <summary>
        /// Hash do documento
        /// </summary>
        public string HashString { get; set; }

        /// <summary>
        /// Hash do documento anterior, guardado com JSON IGNORE
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string PreviousHashString { get; set; }

        /// <summary>
        /// Hash log do documento
        /// </summary>
        public string HashLog { get; set; }

        /// <summary>
        /// Versão do hash do documento
        /// </summary>
        public string HashVersion { get; set; }

        /// <summary>
        /// ATCUD do documento
        /// </summary>
        public string ATCUD { get; set; }

        /// <summary>
        /// QRCode do documento
        /// </summary>
        public string ATQrCode { get; set; }

        /// <summary>
        /// Id fiscal do cliente
        /// </summary>
        public string CustomerTaxID { get => customerTaxID; set => SetProperty(ref customerTaxID, value); }

        /// <summary>
        /// País do cliente
        /// </summary>
        public string CustomerCountry { get; set; }

        /// <summary>
        /// Status do documento
        /// </summary>
        public DocumentStatus Status { get => status; set => SetProperty(ref status, value); }

        /// <summary>
        /// RAPPEL informação
        /// </summary>
        public string RappelInfo { get; set; }

        /// <summary>
        /// Organização
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Organization Organization { get; set; }

        /// <summary>
        /// Total líquido do documento
        /// </summary>
        public decimal Total { get => total; set => SetProperty(ref total, value); }

        /// <summary>
        /// Total de iva do documento
        /// </summary>
        public decimal VATValue { get => vatValue; set => SetProperty(ref vatValue, value); }

        /// <summary>
        /// Valor base bruto do documento
        /// </summary>
        public decimal AffectedValue { get => affectedValue; set => SetProperty(ref affectedValue, value); }

        /// <summary>
        /// Data do documento
        /// </summary>
        public DateTime DocumentDate { get => documentDate; set => SetProperty(ref documentDate, value); }

        /// <summary>
        /// Total de desconto
        /// </summary>
        public decimal Discount { get => discount; set => SetProperty(ref discount, value); }

        /// <summary>
        /// Total de retenção
        /// </summary>
        public decimal? WithholdingValue { get => withholdingValue; set => SetProperty(ref withholdingValue, value); }

        /// <summary>
        /// Número de documento
        /// </summary>
        public BillingNumber BillingNumber { get => billingNumber; set => SetProperty(ref billingNumber, value); }

        /// <summary>
        /// Actualizar a numeração das linhas
        /// </summary>
        /// <param name="lines">Lista de linhas deste documento</param>
        public static void UpdateLinesRowNumber(IEnumerable<DocumentLine> lines)
        {
            // A null or empty sequence is left alone and no numbering is done.
            if (lines == null || !lines.Any()) return;

            // Rows are numbered from 1 in enumeration order, so three lines get 1, 2 and 3
            // whatever their previous RowNumber was.
            int idx = 1;
            foreach (var l in lines)
            {
                l.RowNumber = idx;
                idx++;
            }
        }

        /// <summary>
        /// Obter resumo do IVA
        /// </summary>
        /// <returns>Lista com o resumo do Iva</returns>
        public TaxSummary[] GetTaxSummary()
        {
            // These accumulators are overwritten on each line and only the list entries carry the
            // sums; with no lines the method returns an empty array.
            decimal taxCode = 0, baseValue = 0, taxValue = 0, lineDiscount = 0;
            int taxHistoryId = 0;
            int taxRegion = 0;

            var taxSummary = new List<TaxSummary>();

            if (DocumentLines.Any())
            {
                // With tax-inclusive prices, only lines whose IsCorretionLine is null and whose
                // Quantity is positive are kept. They are grouped by rate, history id, VAT code
                // and region, and each group's discounted gross is summed with every line rounded
                // to DecimalPlacesTaxes; templateValue holds the same sum before discounts.
                if (IsTaxIncluded)
                {
                    // Com IVA Incluído
                    var auxH = DocumentLines.Where(l => !l.IsCorretionLine.HasValue && l.Quantity > 0).
                            GroupBy(l => new { percentageValue = l.VATPercentage, historyId = l.VatsHistoryId, vatCode = l.VatCode, l.VatRegionId })
                            .Select(t => new
                            {
                                key = t.Key,
                                value = t.Sum(c => AccountRounding.Round((c.UnitPrice * c.Quantity) * (1 - c.Discount * 0.01M) * (1 - (c.Discount2 ?? 0) * 0.01M), DecimalPlacesTaxes)),
                                templateValue = t.Sum(c => AccountRounding.Round(c.UnitPrice * c.Quantity, DecimalPlacesTaxes)),
                            });
                    // Each group produces one summary entry, so two lines that share a rate but
                    // differ in region or VAT code stay as separate entries.
                    foreach (var x in auxH)
                    {
                        // The base is backed out of the gross amount. For example, price 12.30,
                        // quantity 2, discount 10% and VAT 23% give a value of 22.14, a base of
                        // 22.14 / 1.23 = 18.00, a tax of 4.14 and a discount of 24.60 - 22.14 =
                        // 2.46.
                        baseValue = AccountRounding.Round(x.value / (1.0M + x.key.percentageValue * 0.01M), DecimalPlacesTaxes);
                        // Clamped at zero, so a negative difference never appears as tax.
                        taxValue = Math.Max(x.value - baseValue, 0);
                        // TaxBase is rounded again to 2 places, while TaxAmount keeps
                        // DecimalPlacesTaxes precision.
                        taxSummary.Add(new TaxSummary()
                        {
                            VatRegion = x.key.VatRegionId,
                            VatCode = x.key.vatCode,
                            VatHistoryId = x.key.historyId,
                            TaxCode = x.key.percentageValue,
                            TaxAmount = taxValue,
                            TaxBase = AccountRounding.Round(baseValue, 2),
                            DiscountAmount = x.templateValue - x.value
                        });
                    }
                }
                else
                {
                    // With prices that exclude tax, each line provides its own base, VAT and
                    // discount through its Get methods. Lines with IsCorretionLine false are kept
                    // here; only true or a non-positive quantity skips a line.
                    for (int i = 0, count = DocumentLines.Count(); i < count; i++)
                    {
                        var line = DocumentLines.ElementAt(i);
                        if ((line.IsCorretionLine ?? false) || line.Quantity <= 0)
                            continue;

                        taxCode = line.VATPercentage;
                        baseValue = line.GetTaxBase();
                        taxValue = line.GetVatValue();
                        lineDiscount = line.GetDiscountAmount(IsTaxIncluded);
                        taxHistoryId = line.VatsHistoryId;
                        var vatCode = line.VatCode;
                        taxRegion = line.VatRegionId;
                        // Entries are merged by percentage alone, so the region, VAT code and
                        // history id of an entry are the ones from the first line seen with that
                        // rate.
                        var currentLine = taxSummary.FirstOrDefault(t => t.TaxCode == taxCode);
                        if (currentLine != null)
                        {
                            // Running sums are rounded to DecimalPlacesTaxes after each addition,
                            // not only once at the end.
                            currentLine.TaxBase = AccountRounding.Round(currentLine.TaxBase + baseValue, DecimalPlacesTaxes);
                            currentLine.TaxAmount = AccountRounding.Round(currentLine.TaxAmount + taxValue, DecimalPlacesTaxes);
                            currentLine.DiscountAmount = AccountRounding.Round(currentLine.DiscountAmount + lineDiscount, DecimalPlacesTaxes);
                        }
                        else
                        {
                            // The first line with a given rate opens the entry with that line's
                            // unrounded values.
                            taxSummary.Add(new TaxSummary()
                            {
                                VatRegion = taxRegion,
                                VatCode = vatCode,
                                VatHistoryId = taxHistoryId,
                                TaxCode = taxCode,
                                TaxAmount = taxValue,
                                TaxBase = baseValue,
                                DiscountAmount = lineDiscount
                            });
                        }
                    }
                }
            }
            // The result is a new array on each call, and it is empty when there are no lines or
            // every line was skipped.
            return taxSummary.ToArray();
        }

        /// <summary>
        /// Obter resumo do IVA com mostra de razões de isenção
        /// </summary>
        /// <returns>Lista com o resumo do Iva</returns>
        public TaxSummary[] GetTaxSummaryWithExemptionCodes()
        {
            // Works like GetTaxSummary, except that the exemption code and reason take part in the
            // grouping and are copied onto each entry, so a 0% rate can appear once for each
            // exemption.
            decimal taxCode = 0, baseValue = 0, taxValue = 0, lineDiscount = 0;
            int taxHistoryId = 0;
            int taxRegion = 0;
            string taxExceptionCode;
            string taxExceptionReason = null;

            var taxSummary = new List<TaxSummary>();

            if (DocumentLines.Any())
            {
                // The tax-inclusive grouping key adds VatExceptionCode and VatExceptionReason, so
                // two lines that differ only in the reason text produce separate entries.
                if (IsTaxIncluded)
                {
                    // Com IVA Incluído
                    var auxH = DocumentLines.Where(l => !l.IsCorretionLine.HasValue && l.Quantity > 0).
                            GroupBy(l => new { percentageValue = l.VATPercentage, historyId = l.VatsHistoryId, vatCode = l.VatCode, l.VatRegionId, l.VatExceptionCode, l.VatExceptionReason })
                            .Select(t => new
                            {
                                key = t.Key,
                                value = t.Sum(c => AccountRounding.Round((c.UnitPrice * c.Quantity) * (1 - c.Discount * 0.01M) * (1 - (c.Discount2 ?? 0) * 0.01M), DecimalPlacesTaxes)),
                                templateValue = t.Sum(c => AccountRounding.Round(c.UnitPrice * c.Quantity, DecimalPlacesTaxes)),
                            });
                    // Each group becomes one entry; the arithmetic matches GetTaxSummary,
                    // including the zero clamp on the tax and the 2-place TaxBase.
                    foreach (var x in auxH)
                    {
                        baseValue = AccountRounding.Round(x.value / (1.0M + x.key.percentageValue * 0.01M), DecimalPlacesTaxes);
                        taxValue = Math.Max(x.value - baseValue, 0);
                        taxSummary.Add(new TaxSummary()
                        {
                            VatRegion = x.key.VatRegionId,
                            VatCode = x.key.vatCode,
                            VatHistoryId = x.key.historyId,
                            TaxCode = x.key.percentageValue,
                            TaxAmount = taxValue,
                            TaxBase = AccountRounding.Round(baseValue, 2),
                            DiscountAmount = x.templateValue - x.value,
                            ExemptionCode = x.key.VatExceptionCode,
                            ExemptionReason = x.key.VatExceptionReason
                        });
                    }
                }
                else
                {
                    // Same filter as the tax-exclusive branch of GetTaxSummary: correction lines
                    // and non-positive quantities are skipped.
                    for (int i = 0, count = DocumentLines.Count(); i < count; i++)
                    {
                        var line = DocumentLines.ElementAt(i);
                        if ((line.IsCorretionLine ?? false) || line.Quantity <= 0)
                            continue;

                        taxCode = line.VATPercentage;
                        baseValue = line.GetTaxBase();
                        taxValue = line.GetVatValue();
                        lineDiscount = line.GetDiscountAmount(IsTaxIncluded);
                        taxHistoryId = line.VatsHistoryId;
                        var vatCode = line.VatCode;
                        taxRegion = line.VatRegionId;
                        taxExceptionCode = line.VatExceptionCode;
                        taxExceptionReason = line.VatExceptionReason;
                        // Entries are merged on rate plus exemption code; the reason stored is the
                        // one from the first line of each pair.
                        var currentLine = taxSummary.FirstOrDefault(t => t.TaxCode == taxCode && t.ExemptionCode == taxExceptionCode);
                        if (currentLine != null)
                        {
                            // Sums are rounded to DecimalPlacesTaxes on every addition, as in
                            // GetTaxSummary.
                            currentLine.TaxBase = AccountRounding.Round(currentLine.TaxBase + baseValue, DecimalPlacesTaxes);
                            currentLine.TaxAmount = AccountRounding.Round(currentLine.TaxAmount + taxValue, DecimalPlacesTaxes);
                            currentLine.DiscountAmount = AccountRounding.Round(currentLine.DiscountAmount + lineDiscount, DecimalPlacesTaxes);
                        }
                        else
                        {
                            taxSummary.Add(new TaxSummary()
                            {
                                VatRegion = taxRegion,
                                VatCode = vatCode,
                                VatHistoryId = taxHistoryId,
                                TaxCode = taxCode,
                                TaxAmount = taxValue,
                                TaxBase = baseValue,
                                DiscountAmount = lineDiscount,
                                ExemptionCode = taxExceptionCode,
                                ExemptionReason = taxExceptionReason
                            });
                        }
                    }
                }
            }
            // Returns a new array, which can be empty.
            return taxSummary.ToArray();
        }

        /// <summary>
        /// Obter resumo de retenção de IRS
        /// </summary>
        /// <returns>Retenção de IRS</returns>
        public RetentionSummary[] GetRetentionSummary()
        {
            // Builds one entry per retention rate and retention type. Lines with no retention or a
            // zero retention contribute nothing, so a document without withholding gives an empty
            // array.
            decimal retentionCode = 0, baseValue = 0, taxValue = 0;
            var retentionSummary = new List<RetentionSummary>();
            if (DocumentLines.Any())
            {
                // For tax-inclusive prices, each unit price is divided by (1 + VAT%) to get the
                // net amount before the discounts are applied, so a price of 123 at 23% VAT gives
                // a net of 100 per unit. The positive-rate filter runs after grouping, on the
                // group key.
                if (IsTaxIncluded)
                {
                    foreach (var x in DocumentLines.Where(l => !l.IsCorretionLine.HasValue && l.Quantity > 0).
                                    GroupBy(l => new { retention = l.Retention, retType = l.RetentionType }).
                                    Select(t => new
                                    {
                                        key = t.Key,
                                        value = t.Sum(c => (c.UnitPrice / (1 + c.VATPercentage * 0.01M)) * c.Quantity * (1 - c.Discount * 0.01M) * (1 - (c.Discount2 ?? 0) * 0.01M))
                                    }).
                                    Where(c => c.key.retention.GetValueOrDefault()>0))
                    {
                        // The withheld amount is rounded to 2 places. A net of 100 at 25% gives
                        // 25.00, and the stored base is 100 - 25 = 75.
                        taxValue = AccountRounding.Round(x.value * x.key.retention.Value * 0.01M, 2);
                        // RetentionBase is stored as the net amount minus the withheld amount, not
                        // the net amount itself.
                        baseValue = x.value - taxValue;
                        //informação de retenção
                        retentionSummary.Add(new RetentionSummary()
                        {
                            RetentionTax = x.key.retention.Value,
                            TaxType = x.key.retType,
                            RetentionAmount = taxValue,
                            RetentionBase = baseValue
                        });
                    }
                }
                else
                {
                    // With tax-exclusive prices, qualifying lines are handled one by one and
                    // merged by rate and type.
                    for (int i = 0, count = DocumentLines.Count(); i < count; i++)
                    {
                        var docLine = DocumentLines.ElementAt(i);

                        // Correction lines and non-positive quantities are skipped first, then
                        // lines without a positive retention.
                        if ((docLine.IsCorretionLine ?? false) || docLine.Quantity <= 0)
                            continue;
                        if ((docLine.Retention.GetValueOrDefault()) <= 0)
                            continue;

                        // Net line amount after both discounts. For example, 50 × 2 with a 10%
                        // discount and no second discount gives 90.
                        decimal cc = docLine.UnitPrice * docLine.Quantity * (1 - (docLine.Discount * 0.01M)) * (1 - ((docLine.Discount2 ?? 0) * 0.01M));
                        retentionCode = docLine.Retention.Value;
                        // Withheld amount rounded to 2 places; at 20% the 90 above gives 18.00 and
                        // a base of 72.
                        taxValue = AccountRounding.Round(cc * docLine.Retention.Value * 0.01M, 2);
                        baseValue = cc - taxValue;

                        // An existing entry is matched only when both the rate and the retention
                        // type are equal.
                        var currentLine = retentionSummary.FirstOrDefault(t => (t.RetentionTax == retentionCode) && (t.TaxType == docLine.RetentionType));
                        if (currentLine != null)
                        {
                            // Merged sums are re-rounded to DecimalPlacesTaxes, while the first
                            // entry keeps the values computed for its first line.
                            currentLine.RetentionBase = AccountRounding.Round(currentLine.RetentionBase + baseValue, DecimalPlacesTaxes);
                            currentLine.RetentionAmount = AccountRounding.Round(currentLine.RetentionAmount + taxValue, DecimalPlacesTaxes);
                        }
                        else

                        {
                            //informação de retenção
                            retentionSummary.Add(new RetentionSummary()
                            {
                                RetentionTax = (decimal)retentionCode,
                                TaxType = docLine.RetentionType,
                                RetentionAmount = taxValue,
                                RetentionBase = baseValue
                            });
                        }
                    }
                }
            }

            // Returns a new array, empty when nothing is withheld.
            return retentionSummary.ToArray();
        }

        /// <summary>
        /// Actualizar os totais
        /// </summary>
        /// <returns>Tabela de taxas de iva</returns>
        public TaxSummary[] UpdateTotalsSummary()
        {
            // Recomputes the header totals from the lines and writes them through the notifying
            // setters.
            decimal baseAmount = 0, taxAmount = 0, discountAmount = 0, total = 0;
            decimal? retentionAmount = null;

            // Both summaries are rebuilt from DocumentLines on each call; nothing is cached
            // between calls.
            TaxSummary[] tSum = GetTaxSummary();
            RetentionSummary[] rSum = GetRetentionSummary();


            for (var i = 0; i < tSum.Length; i++)
            {
                // Each running total is rounded to 2 places after every addition, so the header
                // figures are always in currency precision.
                taxAmount = AccountRounding.Round(taxAmount + tSum[i].TaxAmount, 2);
                baseAmount = AccountRounding.Round(baseAmount + tSum[i].TaxBase, 2);
                discountAmount = AccountRounding.Round(discountAmount + tSum[i].DiscountAmount, 2);
            }
            // Total is base plus VAT; the withholding is kept apart in WithholdingValue and is not
            // subtracted.
            total = AccountRounding.Round(baseAmount + taxAmount, 2);

            // WithholdingValue stays null, not zero, when no line has a positive retention.
            if (rSum != null && rSum.Length > 0)
            {
                // The withheld amounts are summed without rounding again.
                retentionAmount = rSum.Sum(c => c.RetentionAmount);
            }

            // Each assignment raises a change notification only if the value differs.
            this.AffectedValue = baseAmount;
            this.Discount = discountAmount;
            this.VATValue = taxAmount;
            this.WithholdingValue = retentionAmount;
            this.Total = total;

            // The tax summary already computed is returned, so a caller that prints the VAT table
            // needs no second call to GetTaxSummary.
            return tSum;
        }

        /// <summary>
        /// Obter o código hash
        /// </summary>
        /// <returns>Código presente na QR Code em ATCUD</returns>
        public string GetHashStringCode()
        {
            // Takes the characters at positions 0, 10, 20 and 30 of HashString, so the hash must
            // be set and at least 31 characters long, or the indexer throws.
            return string.Format("{0}{1}{2}{3}", HashString[0], HashString[10], HashString[20], HashString[30]);
        }

        /// <summary>
        /// Código hash para impressão
        /// </summary>
        /// <returns>Retorna o certificado de software a impressão</returns>
        public string GetHashStringPrint()
        {
            // The short hash code is followed by the certification sentence, using the number
            // returned by SoftwareCertificationNumber.
            return GetHashStringCode() + "-Processado por programa certificado n.º " + DocumentHeader.SoftwareCertificationNumber() + "/AT - www.vendor.example";
        }

        /// <summary>
        /// Obter o número de certificado de software para impressão
        /// </summary>
        /// <returns>Retorna o certificado de software a impressão</returns>
        public string GetSoftwareCertificationNumberPrint()
        {
            // Same certification sentence as GetHashStringPrint, without the hash characters.
            return $"Emitido por programa certificado n.º {DocumentHeader.SoftwareCertificationNumber()}/AT - www.vendor.example";
        }

        /// <summary>
        /// Identificador único no SAF-T
        /// </summary>
        /// <returns>O código publico de um documento</returns>
        public string GetSaftID()
        {
            // Made from the document type name, the series code and the number; BillingNumber must
            // not be null here.
            return $"{TypeId} {this.BillingNumber.Code}/{Number}";
        }

        /// <summary>
        /// Obter o ATCUD
        /// </summary>
        /// <returns>ATCUD</returns>
        public string GetATCUD()
        {
            // Returns null when there is no series or the series has no AT code.
            if (this.BillingNumber == null || string.IsNullOrWhiteSpace(this.BillingNumber.ATCode)) return null;

            // A series code of "0" gives the ATCUD "0" with no number appended.
            if (this.BillingNumber.ATCode.Equals("0", StringComparison.OrdinalIgnoreCase))
                return ("0");

            // Otherwise the series code and document number are joined by a dash, so code XYZ and
            // number 15 give XYZ-15.
            return $"{this.BillingNumber.ATCode}-{this.Number}";
        }

        /// <summary>
        /// ATCUD para impressão no documento
        /// </summary>
        /// <returns>Retorna o ATCUD respetivo</returns>
        public string GetATCUDPrint()
        {
            // Reads the stored ATCUD property, not GetATCUD, so it prints nothing until ATCUD has
            // been assigned.
            return string.IsNullOrWhiteSpace(ATCUD) ? null : "ATCUD:" + ATCUD;
        }

        /// <summary>
        /// Obter o texto do QR Code AT do documento
        /// </summary>
        /// <returns>Texto do QR Code</returns>
        public string GetATQrCode() => GetATQrCode(this.Organization.TaxID, CustomerTaxID, CustomerCountry);

        /// <summary>
        /// For self-billing the roles are swapped: the customer's tax ID goes in field A, the
        /// organization's in field B, and the country is fixed to PT. Like GetATQrCode, it needs
        /// Organization to be set.
        /// </summary>
        public string GetSelfBillingATQrCode() => GetATQrCode(CustomerTaxID, Organization.TaxID, "PT");

        private string GetATQrCode(string orgTaxID, string customerTaxID, string customerCountry = "PT")
        {
            // No QR text is produced without an issuer tax ID or a series.
            if (string.IsNullOrWhiteSpace(orgTaxID) || this.BillingNumber == null) return null;
            // A blank AT code is written back onto the series as "0", which changes the
            // BillingNumber instance and makes the ATCUD in field H come out as "0".
            if (string.IsNullOrWhiteSpace(this.BillingNumber?.ATCode))
                this.BillingNumber.ATCode = "0";

            // The VAT table and the withholding come from the lines, while fields N and O use the
            // stored VATValue and Total, so UpdateTotalsSummary should run first to keep them
            // consistent.
            TaxSummary[] taxSummary = GetTaxSummary();
            RetentionSummary[] retentionSummary = GetRetentionSummary();
            StringBuilder ATQrCode = new StringBuilder();

            //Base
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "A:{0}", orgTaxID);
            // Fields are joined with asterisks and formatted with the invariant culture, so
            // amounts always use a dot as the decimal separator.
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*B:{0}", customerTaxID);
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*C:{0}", customerCountry ?? "PT");
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*D:{0}", TypeId);
            // A cancelled document is marked A; every other status is marked N.
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*E:{0}", Status == DocumentStatus.Canceled ? "A" : "N");
            // The document date is written as eight digits, year then month then day.
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*F:{0:yyyyMMdd}", DocumentDate);
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*G:{0}", GetSaftID());
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*H:{0}", GetATCUD());

            if (taxSummary != null && taxSummary.Length > 0)
            {
                //Agrupar os vários IVAs por região
                var groupSummaryByRegion = taxSummary.OrderBy(t => t.TaxCode).GroupBy(t => t.VatRegion);
                // Each VAT region gets its own letter in the order I, J, K, as Pop takes the last
                // array element first; a fourth region would empty the stack and Pop would throw.
                var nSummaryStack = new Stack<string>(new string[] { "K", "J", "I" });

                // Regions are grouped after sorting by rate, so rates appear in ascending order
                // inside each region.
                foreach (var s in groupSummaryByRegion)
                {

                    //IVA
                    var letter = nSummaryStack.Pop();
                    // Subfield 1 of the letter carries the region designation from
                    // GetTaxCountryRegion.
                    ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*{0}1:{1}", letter, GetTaxCountryRegion(s.Key));

                    foreach (var index in s)
                    {
                        // Zero-rate entries write only their base in subfield 2; NOR writes 7 and
                        // 8, INT writes 5 and 6, and RED writes 3 and 4 (base, then tax). A
                        // non-zero rate with any other VAT code adds nothing.
                        if (index.TaxCode == 0)
                            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*{0}2:{1:F2}", letter, index.TaxBase);
                        else if (string.Equals(index.VatCode, "NOR", StringComparison.OrdinalIgnoreCase))
                            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*{0}7:{1:F2}*{0}8:{2:F2}", letter, index.TaxBase, index.TaxAmount);
                        else if (string.Equals(index.VatCode, "INT", StringComparison.OrdinalIgnoreCase))
                            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*{0}5:{1:F2}*{0}6:{2:F2}", letter, index.TaxBase, index.TaxAmount);
                        else if (string.Equals(index.VatCode, "RED", StringComparison.OrdinalIgnoreCase))
                            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*{0}3:{1:F2}*{0}4:{2:F2}", letter, index.TaxBase, index.TaxAmount);
                    }
                }
            }
            else
            {
                // Without any tax lines, an I1 field with value 0 is written in place of the
                // region blocks.
                ATQrCode.Append("*I1:0");
            }

            //Valores do Iva
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*N:{0:F2}", VATValue);

            //Valor Total
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*O:{0:F2}", Total);

            //Retenção
            if (retentionSummary != null && retentionSummary.Length > 0)
                ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*P:{0:F2}", retentionSummary.Sum(r => r.RetentionAmount));

            //Hash
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*Q:{0}", GetHashStringCode());

            //Validação Comunicação
            ATQrCode.AppendFormat(CultureInfo.InvariantCulture, "*R:{0}", DocumentHeader.SoftwareCertificationNumber());

            //Pré-imagem do QR-Code quando processado pelo programa certificado
            ATQrCode.Append("*S:Software certificado AT 2340 vendor.example");

            // GetHashStringCode is called while building the text, so HashString needs at least 31
            // characters here as well.
            return ATQrCode.ToString();
        }

        /// <summary>
        /// Returns the fixed certification number that the print helpers and QR field R use.
        /// </summary>
        public static string SoftwareCertificationNumber()
        {
            return "2340";
        }

        #region Properties/Indexers


        public int OrganizationId { get; set; }
        public int? CustomerId { get; set; }
        public int? CustomerDeviceId { get; set; }
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }
        public int? PaymentMechanismCustomerId { get; set; }
        public DateTime? PaymentCustomerDate { get; set; }
        public decimal? PaymentCustomer { get; set; }
        public decimal? TotalToPay { get; set; }
        public string TotalToPayDescription { get; set; }
        public int? PaymentMechanismLoyaltyCardId { get; set; }
        public decimal? PaymentLoyaltyCard { get; set; }
        public DateTime? PaymentLoyaltyDate { get; set; }
        public int? PaymentMechanismGiftCardId { get; set; }
        public decimal? PaymentGiftCard { get; set; }
        public DateTime? PaymentGiftCardDate { get; set; }
        public string CreatorUserId { get; set; }
        public string IssuerUserId { get; set; }
        /// <summary>
        /// Written by the Seller setter as well as directly, and raises a change notification.
        /// </summary>
        public string SellerId { get => sellerId; set => SetProperty(ref sellerId, value); }
        public decimal? SellerCommission { get => sellerCommission; set => SetProperty(ref sellerCommission, value); }
        public int BillingNumberId { get; set; }
        public string CustomerName { get => customerName; set => SetProperty(ref customerName, value); }
        /// <summary>
        /// Usado no Nif Hash
        /// </summary>
        public string CustomerNameHash { get; set; }
        /// <summary>
        /// Nif Hash
        /// </summary>
        public string CustomerTaxIDHash { get; set; }
        public decimal CorrectiveTotal { get; set; }
        public int WorkingOrganizationId { get; set; }
        public string DocumentDescription { get; set; }
        public decimal ReceiptTotal { get; set; }
        public int? CustomerZipCodeId { get; set; }
        public string CustomerBuildingNr { get; set; }
        public string CustomerFloorNr { get; set; }
        public string CustomerAddress { get; set; }
        public DateTime SystemModifiedDate { get; set; }
        public string RevokeReason { get; set; }
        public AtmReferencesPayment AtmPayment { get; set; }
        public string EACCode { get; set; }

        /// <summary>
        /// Propriedades Extra para enviar no JSON de criar uma fatura
        /// </summary>
        public string ExtraProperties { get; set; }

        /// <summary>
        /// Guia de Transporte de um dado documento
        /// </summary>
        public TransportDocument Transport { get => transport; set => SetProperty(ref transport, value); }

        /// <summary>
        /// Indica se o documento esta em cash VAT
        /// </summary>
        public bool? CashVatSchema { get; set; }


        /// <summary>
        /// Vendedor
        /// </summary>
        public User Seller
        {
            // Returns the stored user; SellerId and SellerCommission can still be changed on their
            // own afterwards.
            get => seller;
            set
            {
                // The notification is raised first, then the id and commission are copied from the
                // user.
                SetProperty(ref seller, value);
                // Setting the seller to null keeps the previous SellerId and SellerCommission.
                if (seller != null)
                {
                    SellerId = seller.UserId;
                    SellerCommission = seller.Commission;
                }
            }
        }

        /// <summary>
        /// Documento associado a este ou referenciado na linha
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public DocumentHeader AssociatedDocument { get => associatedDocument; set => SetProperty(ref associatedDocument, value); }

        /// <summary>
        /// Notas de crédito associadas a este documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public IEnumerable<DocumentHeader> AssociatedCreditNotes { get; set; }

        /// <summary>
        /// Notas de débito associadas a este documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public IEnumerable<DocumentHeader> AssociatedDebitNotes { get; set; }

        /// <summary>
        /// Documentos de recibo associado a este documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public IEnumerable<DocumentHeader> AssociatedReceipts { get; set; }

        /// <summary>
        /// Documentos de transporte associados a este documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public IEnumerable<DocumentHeader> AssociatedTransports { get; set; }

        public Customer Customer { get; set; }
        public Supplier Supplier { get; set; }

        /// <summary>
        /// Indicador de documento sem papel
        /// </summary>
        public bool PaperLessIndicator { get; set; }


        /// <summary>
        /// Variante do estado
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public string StatusString
        {
            get
            {
                // Maps each known status to its Portuguese label for display.
                switch (Status)
                {
                    case DocumentStatus.Normal:
                        return "Normal";
                    case DocumentStatus.Preparing:
                        return "Preparação";
                    case DocumentStatus.Canceled:
                        return "Anulado";
                    case DocumentStatus.Review:
                        return "Revisão";
                    case DocumentStatus.Adjudicated:
                        return "Adjudicado";
                    case DocumentStatus.Billed:
                        return "Faturado";
                    default:
                        // A status with no case here shows as an empty string.
                        return string.Empty;
                }
            }
            // Assignments are accepted and discarded, so the value always comes from Status.
            set
            {
            }
        }

        public DocumentType? AssociatedDocumentType { get; set; }

        public int? PendingDocumentId { get; set; }
        public int? PendingDocumentDeviceId { get; set; }

        public PaymentMechanism PaymentMechanismCustomer { get; set; }
        public PaymentMechanism PaymentMechanismLoyaltyCard { get; set; }
        public PaymentMechanism PaymentMechanismGiftCard { get; set; }
        public int? TableId { get; set; }
        public int? TableDeviceId { get; set; }
        public int? NumberOfPersonsTable { get; set; }
        public int? RoomId { get; set; }
        public int? RoomDeviceId { get; set; }
        public int? AdmissionId { get; set; }
        public int? AdmissionDeviceId { get; set; }

        public int? AssociatedDocId { get; set; }
        public int? AssociatedDocDeviceId { get; set; }

        public int? AssociatedBillingDocId { get; set; }

        public int? AssociatedBillingDocDeviceId { get; set; }

        public bool? IsActive { get; set; }
        public bool MarkAsClosed { get; set; }//mapa do bar

        public string IssuerName { get; set; }
        public string DeviceName { get; set; }

        /// <summary>
        /// Alergénicos do documento
        /// </summary>
        public string[] Allergenics { get; set; }

        /// <summary>
        /// Ficheiros de alergénicos do documento
        /// </summary>
        public IEnumerable<byte[]> AllergenicFiles { get; set; }

        /// <summary>
        /// Cartão de fidelidade do documento
        /// </summary>
        public LoyaltyCustomer CustomerCard { get; set; }

        /// <summary>
        /// Morada de entrega do documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Address Address { get; set; }

        /// <summary>
        /// Isenções Tax Free
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public ETaxFree ETaxFree { get; set; }

        /// <summary>
        /// Para documentos oficina
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Workshop Workshop { get; set; }

        /// <summary>
        /// Informação eletrónica de faturação (FatEl)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public EletronicBillingInfo EletronicBillingInfo { get; set; }

        /// <summary>
        /// Pagamento em falta do documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal? MissingPayment { get; set; }

        public EvneZo.Models.Ecommerce.Order Order { get; set; }

        /// <summary>
        /// Marcar o documento para criação
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool MarkToInsert { get; set; }

        /// <summary>
        /// Marcar o documento para update
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool MarkToUpdate { get; set; }

        /// <summary>
        /// Documento inserido com sucesso
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public DateTime? IntegratedInsertDate { get; set; }

        /// <summary>
        /// Documento actualizado com sucesso
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public DateTime? IntegratedUpdateDate { get; set; }

        /// <summary>
        /// O valor de crédito do cliente usado neste documento
        /// </summary>
        public decimal? CreditUsedValue { get; set; }

        /// <summary>
        /// Data mínima definida no documento
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public DateTime MinDocumentDate { get => minDocumentDate; set => SetProperty(ref minDocumentDate, value); }

        public int? AssociatedDocumentId { get; set; }
        public int? AssociatedDocumentDeviceId { get; set; }
        /// <summary>
        /// Raises a change notification; its backing field is declared at the end of the class.
        /// </summary>
        public string AssociatedDocumentCode { get => associatedDocumentCode; set => SetProperty(ref associatedDocumentCode, value); }

        /// <summary>
        /// Resposta do WebService da AT
        /// </summary>
        public EvneZo.Models.WebServiceAT.RegisterInvoiceResponse RegisterInvoiceResponse { get; set; }

        #endregion Properties/Indexers

        /// <summary>
        /// Obter a designacao do código do pais A partir da convenção da Autoridade Tributária
        /// </summary>
        /// <param name="taxCountryRegion">Código da região da convenção de impostos</param>
        /// <returns>Designação da região</returns>
        public static string GetTaxCountryRegion(int taxCountryRegion)
        {
            // Maps the region numbers used by the lines to designations: 1 is PT, 2 is PT-AC and 3
            // is PT-MA. Any other value gives an empty string, which field 1 in the QR text then
            // carries as is.
            switch (taxCountryRegion)
            {
                case 1: return "PT";
                case 2: return "PT-AC";
                case 3: return "PT-MA";
                default: return "";
            }
        }

        /// <summary>
        /// Equality compares the identity fields together with Total and DocumentDate, so
        /// recalculating the totals or changing the date changes whether two headers are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null value or an object of another type is never equal.
            var dh = obj as DocumentHeader;
            if (dh == null) return false;
            return (dh.Id == this.Id && dh.DeviceId == this.DeviceId && dh.Number == this.Number && dh.TypeId == this.TypeId && dh.BillingNumberId == this.BillingNumberId
                && dh.Total == this.Total && dh.DocumentDate == this.DocumentDate);
        }

        public override int GetHashCode()
        {
            // Adds the hash codes of the same fields that Equals compares, so equal headers always
            // produce the same hash. Because Total and DocumentDate take part, a header used as a
            // key in a hash set or dictionary should not have them changed while it is stored
            // there.
            return
                Id.GetHashCode() + DeviceId.GetHashCode() + Number.GetHashCode() + TypeId.GetHashCode() + BillingNumberId.GetHashCode() +
                Total.GetHashCode() + DocumentDate.GetHashCode();
        }

        /// <summary>
        /// Backing field for AssociatedDocumentCode.
        /// </summary>
        private string associatedDocumentCode;
    }
}
