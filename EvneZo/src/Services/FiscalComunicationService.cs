/*
 * Maps the program's sales, receipts, work and transport documents, billing series and tax-free
 * sales onto the request types of the Autoridade Tributaria web-service clients, sends them and
 * hands back the service responses. Each service operation reads a DocumentHeader or series
 * together with the FiscalComunication credentials, builds one request, and opens a client whose
 * password is unprotected through the injected hash service. It then makes one call and disposes
 * the client. The three register methods share one pattern: enum names parsed into service enums,
 * lines grouped into tax summaries, and totals attached. The e-TaxFree methods fill and return the
 * ETaxFree passed in, and two XML helpers write an object to disk and read a saved transport
 * response.
 */
namespace EvneZo.Services
{
    using EvneZo.AT.Client;
    using EvneZo.AT.Client.ETaxFreeWS;
    using EvneZo.AT.Client.SeriesWS;
    using EvneZo.AT.Client.TransportWS;
    using EvneZo.Extensions;
    using EvneZo.Interfaces;
    using EvneZo.Models;
    using EvneZo.Models.WebServiceAT;
    using TransportDocument = EvneZo.Models.WebServiceAT.TransportDocument;
    using DocumentTotals = EvneZo.AT.Client.DocumentTotals;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using ETaxFreeXml = EvneZo.Models.ETaxfree.XML;

    /// <summary>
    /// The class keeps no state besides the hash service, so its methods need no particular call
    /// order. Ordering lives in the ETaxFree object instead: once it holds a QR code or an
    /// annulment time, later send or cancel calls return early.
    /// </summary>
    public sealed class FiscalComunicationService : IFiscalComunicationService
    {
        /// <summary>
        /// This is used only through UnprotectString with false. It turns the stored
        /// FiscalComunication.UserPass into the password handed to each client factory.
        /// </summary>
        private readonly IHashService hashService;

        /// <summary>
        /// The argument is stored as given with no null check. A null service fails only later, in
        /// the first method that unprotects a password.
        /// </summary>
        public FiscalComunicationService(IHashService hashService)
        {
            this.hashService = hashService;
        }

        /// <summary>
        /// All copied data comes from movement. The document and fiscal arguments serve only the
        /// guard and the type switch. The result goes to SendTransportDocumentAsync, which passes
        /// it on as it is, null included.
        /// </summary>
        public StockMovement GetStockMovement(DocumentHeader document, FiscalComunication fiscal, TransportDocument movement)
        {
            // This returns null for any missing input, or when transport communication is turned
            // off in the fiscal settings. Callers get null rather than an exception.
            if (movement == null || document == null || document.Transport == null || fiscal == null || !fiscal.ComunicateTransportDocuments)
            {
                return null;
            }

            // Only the transport document types listed below produce a movement. Every other type
            // falls through to null.
            switch (document.TypeId)
            {
                case DocumentType.GA:
                case DocumentType.GC:
                case DocumentType.GD:
                case DocumentType.GR:
                case DocumentType.GT:
                    // Properties that are not assigned below keep their default values.
                    StockMovement atDocument = new StockMovement();

                    // All four address blocks follow one rule. A null source leaves the target
                    // address null. A present one is copied field by field, with AddressDetail
                    // going into the differently cased Addressdetail.
                    if (movement.AddressFrom != null)
                    {
                        atDocument.AddressFrom = new AddressStructurePT()
                        {
                            Addressdetail = movement.AddressFrom.AddressDetail,
                            City = movement.AddressFrom.City,
                            Country = movement.AddressFrom.Country,
                            PostalCode = movement.AddressFrom.PostalCode
                        };
                    }

                    if (movement.AddressTo != null)
                    {
                        atDocument.AddressTo = new AddressStructurePT()
                        {
                            Addressdetail = movement.AddressTo.AddressDetail,
                            City = movement.AddressTo.City,
                            Country = movement.AddressTo.Country,
                            PostalCode = movement.AddressTo.PostalCode
                        };
                    }

                    if (movement.CompanyAddress != null)
                    {
                        atDocument.CompanyAddress = new AddressStructurePT()
                        {
                            Addressdetail = movement.CompanyAddress.AddressDetail,
                            City = movement.CompanyAddress.City,
                            Country = movement.CompanyAddress.Country,
                            PostalCode = movement.CompanyAddress.PostalCode
                        };
                    }

                    if (movement.CustomerAddress != null)
                    {
                        atDocument.CustomerAddress = new AddressStructurePT()
                        {
                            Addressdetail = movement.CustomerAddress.AddressDetail,
                            City = movement.CustomerAddress.City,
                            Country = movement.CustomerAddress.Country,
                            PostalCode = movement.CustomerAddress.PostalCode
                        };
                    }

                    atDocument.CompanyName = movement.CompanyName;
                    atDocument.CustomerName = movement.CustomerName;
                    atDocument.DocumentNumber = movement.DocumentNumber;

                    // Item is a single choice element. When both tax IDs are filled, the supplier
                    // one set below replaces the customer one, so only SupplierTaxID is sent.
                    if (!string.IsNullOrWhiteSpace(movement.CustomerTaxID))
                    {
                        atDocument.Item = movement.CustomerTaxID;
                        atDocument.ItemElementName = EvneZo.AT.Client.TransportWS.ItemChoiceType.CustomerTaxID;
                    }

                    if (!string.IsNullOrWhiteSpace(movement.SupplierTaxID))
                    {
                        atDocument.Item = movement.SupplierTaxID;
                        atDocument.ItemElementName = EvneZo.AT.Client.TransportWS.ItemChoiceType.SupplierTaxID;
                    }

                    // If the text matches no member, TryParse leaves the enum at its default
                    // (zero) value, which is then sent as is. No error is raised here.
                    _ = Enum.TryParse(movement.MovementStatus, out MovementStatus atMovementStatus);
                    _ = Enum.TryParse(movement.MovementType, out MovementType atMovementType);

                    atDocument.MovementDate = movement.MovementDate;
                    // MovementEndTimeSpecified must be set along with the value. Otherwise the
                    // serializer leaves the optional end time out of the request.
                    if (movement.MovementEndTime != null)
                    {
                        atDocument.MovementEndTime = movement.MovementEndTime.Value;
                        atDocument.MovementEndTimeSpecified = true;
                    }

                    // The start time is copied with no check. Only the end time is nullable here
                    // and needs its Specified flag.
                    atDocument.MovementStartTime = movement.MovementStartTime;
                    atDocument.MovementStatus = atMovementStatus;
                    atDocument.MovementType = atMovementType;
                    // The tax number is converted with the current culture, so the text depends on
                    // the machine's regional settings.
                    atDocument.TaxRegistrationNumber = movement.TaxRegistrationNumber.ToString(CultureInfo.CurrentCulture);
                    atDocument.CustomerName = movement.CustomerName;
                    atDocument.VehicleID = movement.VehicleID;
                    atDocument.CompanyName = movement.CompanyName;
                    atDocument.DocumentNumber = movement.DocumentNumber;
                    atDocument.ATDocCodeID = movement.ATDocCodeID;

                    // When Lines is null, the Line array stays unset instead of becoming empty.
                    if (movement.Lines != null)
                    {
                        // One Line is added per source line, in the same order. A null entry
                        // inside Lines throws NullReferenceException when its fields are read.
                        List<Line> atLines = new List<Line>();

                        foreach (TransporteDocumentLine line in movement.Lines)
                        {
                            atLines.Add(new Line()
                            {
                                ProductDescription = line.ProductDescription,
                                Quantity = line.Quantity,
                                UnitOfMeasure = line.UnitOfMeasure,
                                UnitPrice = line.UnitPrice
                            });
                        }

                        // An empty Lines collection yields an empty array here, while a null one
                        // leaves Line unset.
                        atDocument.Line = atLines.ToArray();
                    }

                    return atDocument;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Regista os documentos junto da Autoridade Tributaria
        /// </summary>
        public async Task<StockMovementResponse> SendTransportDocumentAsync(DocumentHeader document, FiscalComunication fiscal, TransportDocument movement, bool test, bool log)
        {
            // The movement is built before the client is created. The password is unprotected for
            // each call, and the client is disposed when the method returns.
            StockMovement atDocument = GetStockMovement(document, fiscal, movement);

            using TransporteAT atTransport = TransporteAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
            // There is no try/catch here, so transport failures reach the caller as exceptions.
            // The delete and status-change methods instead return a -1 response.
            return (await atTransport.envioDocumentoTransporteAsync(atDocument).ConfigureAwait(false)).envioDocumentoTransporteResponseElem;
        }

        /// <summary>
        /// Regista a serie no portal das financas
        /// </summary>
        public async Task<seriesResp> RegisterBillingNumberAsync(BillingNumber billingNumber, string billingNumberClass, string initialNumber, FiscalComunication fiscalComunication, bool log)
        {
            // The whole body sits inside the try, including the reads of billingNumber and
            // fiscalComunication. Even a null argument therefore comes back as a seriesResp
            // carrying the exception message, not as an exception.
            try
            {
                bool atTest = true;

                // The series client is therefore always created with its test flag false. Unlike
                // the document methods, this method takes no test parameter.
                atTest = false;

                // The series start date is never earlier than now. A past StartDate is replaced by
                // the current time, and a future one is kept.
                DateTime atDate = billingNumber.StartDate > DateTime.Now ? billingNumber.StartDate : DateTime.Now;
                // Duplicated or manual series are registered with origin "R". All others use "N".
                // Origin "D" is never sent from here.
                string atOrigin = billingNumber.DuplicatedDocuments || billingNumber.ManualDocuments ? "R" : "N"; // Duplicados ou Manuais são registados como Reimpressão

                using SerieAT atSerie = SerieAT.Create(fiscalComunication.UserID, this.hashService.UnprotectString(fiscalComunication.UserPass, false), atTest, log);
                // The series type is sent as the enum name of DocTypeId, so renaming a
                // DocumentType member changes what is registered.
                return (await atSerie.registarSerieAsync(
                    billingNumber.Code,
                    atOrigin, //Origem - Normal (N), Reimpressão (R), Denominação (D)
                    billingNumberClass, //Classe
                    billingNumber.DocTypeId.ToString(), //Tipo
                    initialNumber, //Numero Inicial
                    atDate, //Data escolhida para inicio da serie em producao
                    DocumentHeader.SoftwareCertificationNumber(), //Numero certificado
                    "PI" // Programa Informatico
                    ).ConfigureAwait(false)).registarSerieResp;
            }
            catch (Exception exception)
            {
                // Any failure, whether in the call or in creating the client, comes back as a
                // seriesResp with only the message filled. Callers must inspect msgResultOper
                // rather than catch.
                return new seriesResp()
                {
                    infoResultOper = new operationResultInfo()
                    {
                        msgResultOper = exception.Message
                    }
                };
            }
        }

        /// <summary>
        /// Anula uma serie junto do portal das financas
        /// </summary>
        public async Task<seriesResp> RevokeBillingNumberAsync(BillingNumber billingNumber, string billingNumberClass, FiscalComunication fiscalComunication, bool log)
        {
            // As in registration, every step runs inside the try, client creation included. Any
            // failure returns a seriesResp with msgResultOper set.
            try
            {
                bool atTest = true;

                // atTest is false by the time the client is created, as in
                // RegisterBillingNumberAsync. The series is identified by four values: Code, the
                // class argument, the DocTypeId member name and the stored ATCode.
                atTest = false;

                using SerieAT atSerie = SerieAT.Create(fiscalComunication.UserID, this.hashService.UnprotectString(fiscalComunication.UserPass, false), atTest, log);
                // The revocation always uses reason "ER" and always asks for the buyer to be
                // notified.
                return (await atSerie.anularSerieAsync(
                    billingNumber.Code, //Codigo Série
                    billingNumberClass, // Classe
                    billingNumber.DocTypeId.ToString(), //Tipo Documento
                    billingNumber.ATCode, //Codigo Atribuido
                    "ER", // Motivo da anulação
                    true // Avisar o adquirente
                    ).ConfigureAwait(false)).anularSerieResp;
            }
            catch (Exception exception)
            {
                // A failed revocation has the same shape as a failed registration. Only
                // infoResultOper.msgResultOper is filled, and every other field keeps its default.
                return new seriesResp()
                {
                    infoResultOper = new operationResultInfo()
                    {
                        msgResultOper = exception.Message
                    }
                };
            }
        }

        /// <summary>
        /// Termina uma serie junto do portal das finanças
        /// </summary>
        /// <param name="lastNumber">Usar "99999999" para finalizar</param>
        public async Task<seriesResp> EndBillingNumberAsync(BillingNumber billingNumber, string billingNumberClass, string lastNumber, string reason, FiscalComunication fiscalComunication, bool log)
        {
            // Nothing escapes this method either. A failure during client creation or the call
            // comes back as a seriesResp message.
            try
            {
                bool atTest = true;

                // atTest is false when the client is created. Neither lastNumber nor the reason
                // text is parsed or validated here, so any string reaches the service as given.
                atTest = false;

                using SerieAT atSerie = SerieAT.Create(fiscalComunication.UserID, this.hashService.UnprotectString(fiscalComunication.UserPass, false), atTest, log);
                // The last number is passed through unchanged. The parameter documentation notes
                // that "99999999" ends the series.
                return (await atSerie.finalizarSerieAsync(
                    billingNumber.Code, //Codigo Série
                    billingNumberClass, //Classe
                    billingNumber.DocTypeId.ToString(), //Tipo Documento
                    billingNumber.ATCode, //Codigo Atribuido
                    lastNumber, // Usar "99999999" para finalizar
                    reason // Motivo da finalização
                    ).ConfigureAwait(false)).finalizarSerieResp;
            }
            catch (Exception exception)
            {
                return new seriesResp()
                {
                    infoResultOper = new operationResultInfo()
                    {
                        msgResultOper = exception.Message
                    }
                };
            }
        }

        /// <summary>
        /// Consulta os numeros de serie do portal das financas
        /// </summary>
        public async Task<consultSeriesResp> GetBillingNumberStateAsync(string billingNumber, string billingNumberClass, string docType, string atCode, DateTime? from, DateTime? until, string state, FiscalComunication fiscalComunication, bool log)
        {
            bool atTest = true;

            // The query is sent with test false, like every other series call in this class.
            atTest = false;

            using SerieAT atSerie = SerieAT.Create(fiscalComunication.UserID, this.hashService.UnprotectString(fiscalComunication.UserPass, false), atTest, log);
            // Year and NIF are always null, so the query filters only by the arguments given.
            // Exceptions are not caught here.
            return (await atSerie.consultarSeriesAsync(
                billingNumber, //Série
                null, //Ano
                billingNumberClass, //Classe
                docType, //Tipo Documento
                atCode, //Codigo Atribuido
                from, //Data Inicial
                until, //Data Final
                state, //Estado
                null //NIF
                ).ConfigureAwait(false)).consultarSeriesResp;
        }

        /// <summary>
        /// Regista os documentos comerciais junto da Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> RegisterInvoiceAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            // An unmatched type or status parses to the enum default rather than failing. The name
            // of DocumentType must therefore match an InvoiceTypeType member to be sent correctly.
            _ = Enum.TryParse(document.TypeId.ToString(), out InvoiceTypeType atDocumentType);
            _ = Enum.TryParse(document.Status.ToString(), out InvoiceStatusInvoiceStatus atDocumentStatus);
            // This holds one summary per distinct grouping key, in the order each key first
            // appears among the document lines. It becomes LineSummary.
            List<InvoiceDataTypeLineSummary> atInvoices = new List<InvoiceDataTypeLineSummary>();

            // A document with no lines produces an empty LineSummary array. A null DocumentLines
            // collection throws before anything is sent.
            foreach (DocumentLine line in document.DocumentLines)
            {
                // The region code is computed per line and used twice. It is part of the grouping
                // key and becomes the TaxCountryRegion of a new summary's Tax.
                string atRegionCode = DocumentHeader.GetTaxCountryRegion(line.VatRegionId);
                // GetAmount receives the document's IsTaxIncluded flag. Its result is the Item of
                // a new summary or is added to an existing one.
                decimal amount = line.GetAmount(document.IsTaxIncluded);
                // Lines are merged into one summary entry when tax code, tax region, exemption
                // code and associated document all match, ignoring case. The first matching line
                // fixes TaxPointDate and VATPercentage, and later lines only add to Item. For
                // example, two "NOR"/PT lines of 10 and 5 become one entry with NetTotal 15.
                InvoiceDataTypeLineSummary atLine = atInvoices.Find(l => string.Equals(l.Tax.TaxCode, line.VatCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.Tax.TaxCountryRegion, atRegionCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.TaxExemptionCode, line.VatExceptionCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.AssociatedDocName, line.AssociatedDocName, StringComparison.OrdinalIgnoreCase));

                // string.Equals treats two nulls as equal but null and an empty string as
                // different. Lines with no exemption code therefore group together, while one line
                // with null and another with "" land in separate summaries.
                if (atLine != null)
                {
                    // Only the net amount accumulates. For three lines of 10, 5 and -2 under one
                    // key, the summary ends with Item 13, and negative amounts are added like any
                    // other.
                    atLine.Item += amount;
                }
                else
                {
                    // Credit notes (NC) are sent as credit lines. Every other invoice type is sent
                    // as debit.
                    atLine = new InvoiceDataTypeLineSummary
                    {
                        TaxPointDate = line.LineDate,
                        AssociatedDocName = line.AssociatedDocName,
                        Reference = !string.IsNullOrWhiteSpace(line.AssociatedDocName) ? new string[] { line.AssociatedDocName } : null,
                        DebitCreditIndicator = document.TypeId == DocumentType.NC ? DebitCreditIndicator.Credit : DebitCreditIndicator.Debit,
                        ItemElementName = EvneZo.AT.Client.ItemChoiceType.NetTotal,
                        Item = amount,
                        TaxExemptionCode = line.VatExceptionCode,
                        Tax = new Tax()
                        {
                            TaxType = TaxType.IVA,
                            TaxCountryRegion = atRegionCode,
                            TaxCode = line.VatCode,
                            ItemElementName = EvneZo.AT.Client.ItemChoiceType1.TaxPercentage,
                            Item = line.VATPercentage
                        }
                    };

                    // New entries are appended, so LineSummary follows the order of the first line
                    // of each group.
                    atInvoices.Add(atLine);
                }
            }

            // Each retention becomes one WithholdingTax entry. An unknown TaxType parses to the
            // enum default and is still marked as specified.
            WithholdingTax[] atWithholding = document.GetRetentionSummary().Select(l =>
            {
                _ = Enum.TryParse(l.TaxType, out WithholdingTaxWithholdingTaxType retentionType);

                // GetRetentionSummary decides how many entries there are. When it yields nothing,
                // WithholdingTax is an empty array, not null.
                return new WithholdingTax() { WithholdingTaxAmount = l.RetentionAmount, WithholdingTaxType = retentionType, WithholdingTaxTypeSpecified = true };
            }).ToArray();

            // Every invoice gets the same fixed values: eFaturaMDVersion "0.0.1", AuditFileVersion
            // "1.04_01" and TaxEntity "SEDE". InvoiceNo joins type name, series code and number,
            // so type NC, series A and number 7 give "NC A/7". A null ATCUD is sent as "0". The
            // series flags become Item1/Item0 and "1"/"0", and both system dates lose their
            // milliseconds. The totals map Total to GrossTotal, AffectedValue to NetTotal and
            // VATValue to TaxPayable.
            RegisterInvoiceRequest atRequest = new RegisterInvoiceRequest()
            {
                eFaturaMDVersion = "0.0.1",
                AuditFileVersion = "1.04_01",
                TaxRegistrationNumber = document.Organization.TaxID,
                SoftwareCertificateNumber = DocumentHeader.SoftwareCertificationNumber(),
                TaxEntity = "SEDE",
                InvoiceData = new InvoiceDataType()
                {
                    InvoiceNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                    ATCUD = document.ATCUD ?? "0",
                    InvoiceDate = document.DocumentDate,
                    InvoiceType = atDocumentType,
                    SelfBillingIndicator = document.BillingNumber.SelfBillingIndicator ? SelfBillingIndicator.Item1 : SelfBillingIndicator.Item0,
                    CustomerTaxID = document.CustomerTaxID,
                    CustomerTaxIDCountry = document.CustomerCountry,
                    DocumentStatus = new InvoiceStatus()
                    {
                        InvoiceStatus1 = atDocumentStatus,
                        InvoiceStatusDate = document.SystemModifiedDate.RemoveMilliseconds()
                    },
                    HashCharacters = document.GetHashStringCode(),
                    CashVATSchemeIndicator = document.BillingNumber.CashVatSchema ? "1" : "0",
                    PaperLessIndicator = document.PaperLessIndicator ? "1" : "0",
                    EACCode = document.EACCode,
                    SystemEntryDate = document.SystemEntryDate.RemoveMilliseconds(),
                    LineSummary = atInvoices.ToArray(),
                    DocumentTotals = new DocumentTotals()
                    {
                        GrossTotal = document.Total,
                        NetTotal = document.AffectedValue,
                        TaxPayable = document.VATValue
                    },
                    WithholdingTax = atWithholding
                }
            };

            using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
            // The caller's test and log flags go straight to the client factory. Nothing is
            // caught, so a failed call surfaces as an exception. A reply without
            // RegisterInvoiceResponse also throws, when its Response is read.
            return (await atBilling.RegisterInvoiceAsync(atRequest).ConfigureAwait(false)).RegisterInvoiceResponse.Response;
        }

        /// <summary>
        /// Regista os recibos na Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> RegisterPaymentAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            // As for invoices, the type and status names must exist in the payment enums, or the
            // enum defaults are sent.
            _ = Enum.TryParse(document.TypeId.ToString(), out PaymentTypeType atDocumentType);
            _ = Enum.TryParse(document.Status.ToString(), out PaymentStatusPaymentStatus atDocumentStatus);
            List<PaymentDataTypeLineSummary> atPayments = new List<PaymentDataTypeLineSummary>();

            foreach (DocumentLine line in document.DocumentLines)
            {
                string atRegionCode = DocumentHeader.GetTaxCountryRegion(line.VatRegionId);
                decimal amount = line.GetAmount(document.IsTaxIncluded);
                // Receipts group by tax code, region, exemption code and associated document.
                // Lines for different invoices therefore get separate summaries, and merged lines
                // add up their amounts and discounts.
                PaymentDataTypeLineSummary atLine = atPayments.Find(l => string.Equals(l.Tax.TaxCode, line.VatCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.Tax.TaxCountryRegion, atRegionCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.TaxExemptionCode, line.VatExceptionCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.SourceDocumentID[0].OriginatingON, line.AssociatedDocName, StringComparison.OrdinalIgnoreCase));

                // The Find above indexes SourceDocumentID[0]. Every summary is created below with
                // exactly one SourceDocumentID, so that element always exists.
                if (atLine != null)
                {
                    atLine.Item += amount;
                    // Suppose two lines in one group have discounts of 2 and 3. The summary then
                    // gets SettlementAmount 5 with its Specified flag true. With discounts of 0
                    // and 0, the flag stays false and the amount is left out of the request.
                    atLine.SettlementAmount += line.Discount;
                    atLine.SettlementAmountSpecified = atLine.SettlementAmount > 0;
                }
                else
                {
                    // Receipt summaries are always marked as debit, whatever the document type.
                    // They carry no TaxPointDate or Reference of their own.
                    atLine = new PaymentDataTypeLineSummary
                    {
                        SourceDocumentID = new SourceDocumentID[]
                        {
                            new SourceDocumentID()
                            {
                                // Only the first line of a group sets the originating document's
                                // date. When AssociatedDocDate is null, that line's own LineDate
                                // is used instead.
                                OriginatingON = line.AssociatedDocName,
                                InvoiceDate = line.AssociatedDocDate ?? line.LineDate
                            }
                        },
                        SettlementAmount = line.Discount,
                        SettlementAmountSpecified = line.Discount > 0,
                        DebitCreditIndicator = DebitCreditIndicator.Debit,
                        Item = amount,
                        TaxExemptionCode = line.VatExceptionCode,
                        Tax = new Tax()
                        {
                            TaxType = TaxType.IVA,
                            TaxCountryRegion = atRegionCode,
                            TaxCode = line.VatCode,
                            ItemElementName = EvneZo.AT.Client.ItemChoiceType1.TaxPercentage,
                            Item = line.VATPercentage
                        }
                    };

                    atPayments.Add(atLine);
                }
            }

            // Withholding is built exactly as for invoices: one entry per retention summary, with
            // its type flagged as specified.
            WithholdingTax[] atWithholding = document.GetRetentionSummary().Select(l =>
            {
                _ = Enum.TryParse(l.TaxType, out WithholdingTaxWithholdingTaxType retentionType);

                return new WithholdingTax() { WithholdingTaxAmount = l.RetentionAmount, WithholdingTaxType = retentionType, WithholdingTaxTypeSpecified = true };
            }).ToArray();

            // The receipt uses the same fixed header values, the "SEDE" entity and the "{type}
            // {series}/{number}" reference format as invoices. It sets no hash characters and no
            // self-billing, cash-VAT, paperless or EAC fields. Its status date and entry date also
            // drop milliseconds.
            RegisterPaymentRequest atRequest = new RegisterPaymentRequest()
            {
                eFaturaMDVersion = "0.0.1",
                AuditFileVersion = "1.04_01",
                TaxRegistrationNumber = document.Organization.TaxID,
                TaxEntity = "SEDE",
                SoftwareCertificateNumber = DocumentHeader.SoftwareCertificationNumber(),
                PaymentData = new PaymentDataType()
                {
                    PaymentRefNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                    ATCUD = document.ATCUD ?? "0",
                    TransactionDate = document.DocumentDate,
                    PaymentType = atDocumentType,
                    CustomerTaxID = document.CustomerTaxID,
                    CustomerTaxIDCountry = document.CustomerCountry,
                    DocumentStatus = new PaymentStatus()
                    {
                        PaymentStatus1 = atDocumentStatus,
                        PaymentStatusDate = document.SystemModifiedDate.RemoveMilliseconds()
                    },
                    SystemEntryDate = document.SystemEntryDate.RemoveMilliseconds(),
                    LineSummary = atPayments.ToArray(),
                    DocumentTotals = new DocumentTotals()
                    {
                        GrossTotal = document.Total,
                        NetTotal = document.AffectedValue,
                        TaxPayable = document.VATValue
                    },
                    WithholdingTax = atWithholding
                }
            };
            using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
            // As with invoices, the client uses the caller's test flag and any failure propagates
            // to the caller.
            return (await atBilling.RegisterPaymentAsync(atRequest).ConfigureAwait(false)).RegisterPaymentResponse.Response;
        }

        /// <summary>
        /// Regista as guias junto da Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> RegisterWorkAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            // Work type and status are parsed by enum name, as in the invoice and receipt methods.
            // DocumentType names therefore need matching WorkTypeType members.
            _ = Enum.TryParse(document.TypeId.ToString(), out WorkTypeType atDocumentType);
            _ = Enum.TryParse(document.Status.ToString(), out WorkStatusWorkStatus atDocumentStatus);
            List<WorkDataTypeLineSummary> atWorks = new List<WorkDataTypeLineSummary>();

            foreach (DocumentLine line in document.DocumentLines)
            {
                string atRegionCode = DocumentHeader.GetTaxCountryRegion(line.VatRegionId);
                decimal amount = line.GetAmount(document.IsTaxIncluded);
                // Work documents group the same way as receipts: by tax code, region and exemption
                // code. Reference comes only from the first line of each group.
                WorkDataTypeLineSummary atLine = atWorks.Find(l => string.Equals(l.Tax.TaxCode, line.VatCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.Tax.TaxCountryRegion, atRegionCode, StringComparison.OrdinalIgnoreCase) && string.Equals(l.TaxExemptionCode, line.VatExceptionCode, StringComparison.OrdinalIgnoreCase));

                // Take lines for documents X and Y with the same tax key and amounts of 4 and 6.
                // They give one summary with Item 10 and Reference X, because grouping here
                // ignores the associated document.
                if (atLine != null)
                {
                    atLine.Item += amount;
                }
                else
                {
                    // Type GD is sent as credit and every other work type as debit. A blank
                    // AssociatedDocName leaves Reference null, not holding an empty entry.
                    atLine = new WorkDataTypeLineSummary
                    {
                        TaxPointDate = line.LineDate,
                        DebitCreditIndicator = document.TypeId == DocumentType.GD ? DebitCreditIndicator.Credit : DebitCreditIndicator.Debit,
                        ItemElementName = ItemChoiceType2.NetTotal,
                        Item = amount,
                        Reference = !string.IsNullOrWhiteSpace(line.AssociatedDocName) ? new string[] { line.AssociatedDocName } : null,
                        TaxExemptionCode = line.VatExceptionCode,
                        Tax = new Tax()
                        {
                            TaxType = TaxType.IVA,
                            TaxCountryRegion = atRegionCode,
                            TaxCode = line.VatCode,
                            ItemElementName = EvneZo.AT.Client.ItemChoiceType1.TaxPercentage,
                            Item = line.VATPercentage
                        }
                    };

                    atWorks.Add(atLine);
                }
            }

            // Unlike invoices and receipts, the work request carries no withholding block. It does
            // send the hash characters and the EAC code.
            RegisterWorkRequest atRequest = new RegisterWorkRequest()
            {
                eFaturaMDVersion = "0.0.1",
                AuditFileVersion = "1.04_01",
                TaxRegistrationNumber = document.Organization.TaxID,
                TaxEntity = "SEDE",
                SoftwareCertificateNumber = DocumentHeader.SoftwareCertificationNumber(),
                WorkData = new WorkDataType()
                {
                    DocumentNumber = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                    ATCUD = document.ATCUD ?? "0",
                    WorkDate = document.DocumentDate,
                    WorkType = atDocumentType,
                    CustomerTaxID = document.CustomerTaxID,
                    CustomerTaxIDCountry = document.CustomerCountry,
                    DocumentStatus = new WorkStatus()
                    {
                        WorkStatus1 = atDocumentStatus,
                        WorkStatusDate = document.SystemModifiedDate.RemoveMilliseconds()
                    },
                    HashCharacters = document.GetHashStringCode(),
                    EACCode = document.EACCode,
                    SystemEntryDate = document.SystemEntryDate.RemoveMilliseconds(),
                    LineSummary = atWorks.ToArray(),
                    DocumentTotals = new DocumentTotals()
                    {
                        GrossTotal = document.Total,
                        NetTotal = document.AffectedValue,
                        TaxPayable = document.VATValue
                    }
                }
            };

            using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
            // Failures propagate here, as in the other register methods.
            return (await atBilling.RegisterWorkAsync(atRequest).ConfigureAwait(false)).RegisterWorkResponse.Response;
        }

        /// <summary>
        /// Elimina os documentos comerciais junto da Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> DeleteInvoiceAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            // Only the type is parsed, because the delete request carries no status.
            _ = Enum.TryParse(document.TypeId.ToString(), out InvoiceTypeType atDocumentType);

            // Deletion sends only header identifiers and the revoke reason. They must equal the
            // values used when the invoice was registered.
            DeleteInvoiceRequest atRequest = new DeleteInvoiceRequest()
            {
                eFaturaMDVersion = "0.0.1",
                reason = document.RevokeReason,
                TaxRegistrationNumber = document.Organization.TaxID,
                Item = new ListInvoiceDocumentsType()
                {
                    invoice = new InvoiceHeaderType[]
                    {
                        new InvoiceHeaderType()
                        {
                            // These header fields use the same expressions as in
                            // RegisterInvoiceAsync. Changing one builder without the others
                            // changes what is sent for the same document.
                            InvoiceNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                            ATCUD = document.ATCUD ?? "0",
                            InvoiceDate = document.DocumentDate,
                            InvoiceType = atDocumentType,
                            SelfBillingIndicator = document.BillingNumber.SelfBillingIndicator ? SelfBillingIndicator.Item1 : SelfBillingIndicator.Item0,
                            CustomerTaxID = document.CustomerTaxID,
                            CustomerTaxIDCountry = document.CustomerCountry
                        }
                    }
                }
            };

            // Only the service call is inside the try. Failures there become a ResponseType with
            // CodigoResposta -1 and the exception message, stamped with local time.
            try
            {
                using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
                // The try wraps both client creation and the call. A missing DeleteInvoiceResponse
                // throws when Response is read, and is also returned as a -1 response.
                return (await atBilling.DeleteInvoiceAsync(atRequest).ConfigureAwait(false)).DeleteInvoiceResponse.Response;
            }
            catch (Exception exception)
            {
                return new ResponseType()
                {
                    CodigoResposta = -1,
                    DataOperacao = DateTime.Now,
                    Mensagem = exception.Message
                };
            }
        }

        /// <summary>
        /// Elimina os recibos na Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> DeletePaymentAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            _ = Enum.TryParse(document.TypeId.ToString(), out PaymentTypeType atDocumentType);
            _ = Enum.TryParse(document.Status.ToString(), out PaymentStatusPaymentStatus atDocumentStatus);

            // The status parsed above is not placed in this request. Only the header identifiers
            // and the reason are sent.
            DeletePaymentRequest atRequest = new DeletePaymentRequest()
            {
                eFaturaMDVersion = "0.0.1",
                TaxRegistrationNumber = document.Organization.TaxID,
                Item = new ListPaymentDocumentsType()
                {
                    payment = new PaymentHeaderType[]
                    {
                        new PaymentHeaderType()
                        {
                            PaymentRefNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                            ATCUD = document.ATCUD ?? "0",
                            TransactionDate = document.DocumentDate,
                            PaymentType = atDocumentType,
                            CustomerTaxID = document.CustomerTaxID,
                            CustomerTaxIDCountry = document.CustomerCountry
                        }
                    }
                },
                reason = document.RevokeReason,
            };

            // Unlike RegisterPaymentAsync, failures here are caught. The request is built before
            // the try, though, so a null Organization or BillingNumber still throws to the caller.
            try
            {
                using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
                return (await atBilling.DeletePaymentAsync(atRequest).ConfigureAwait(false)).DeletePaymentResponse.Response;
            }
            catch (Exception exception)
            {
                return new ResponseType()
                {
                    CodigoResposta = -1,
                    DataOperacao = DateTime.Now,
                    Mensagem = exception.Message
                };
            }
        }

        /// <summary>
        /// Elimina as guias na Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> DeleteWorkAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            _ = Enum.TryParse(document.TypeId.ToString(), out WorkTypeType atDocumentType);

            // The work delete request mirrors the invoice one: reason, tax number and a single
            // header. The header has DocumentNumber in place of InvoiceNo and no self-billing
            // flag.
            DeleteWorkRequest atRequest = new DeleteWorkRequest()
            {
                eFaturaMDVersion = "0.0.1",
                reason = document.RevokeReason,
                TaxRegistrationNumber = document.Organization.TaxID,
                Item = new ListWorkDocumentsType()
                {
                    work = new WorkHeaderType[]
                    {
                        new WorkHeaderType()
                        {
                            DocumentNumber = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                            ATCUD = document.ATCUD ?? "0",
                            WorkDate = document.DocumentDate,
                            WorkType = atDocumentType,
                            CustomerTaxID = document.CustomerTaxID,
                            CustomerTaxIDCountry = document.CustomerCountry
                        }
                    }
                }
            };

            // As in the other delete methods, only client creation and the call can turn into a -1
            // response.
            try
            {
                using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
                return (await atBilling.DeleteWorkAsync(atRequest).ConfigureAwait(false)).DeleteWorkResponse.Response;
            }
            catch (Exception exception)
            {
                return new ResponseType()
                {
                    CodigoResposta = -1,
                    DataOperacao = DateTime.Now,
                    Mensagem = exception.Message
                };
            }
        }

        /// <summary>
        /// Anula os Documentos Comerciais na Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> ChangeInvoiceStatusAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            _ = Enum.TryParse(document.TypeId.ToString(), out InvoiceTypeType atDocumentType);

            // This always sets the status to "A" and dates it with the document's last
            // modification time, without milliseconds.
            ChangeInvoiceStatusRequest atRequest = new ChangeInvoiceStatusRequest()
            {
                eFaturaMDVersion = "0.0.1",
                TaxRegistrationNumber = document.Organization.TaxID,
                InvoiceHeader = new InvoiceHeaderType()
                {
                    InvoiceNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                    ATCUD = document.ATCUD ?? "0",
                    InvoiceDate = document.DocumentDate,
                    InvoiceType = atDocumentType,
                    SelfBillingIndicator = document.BillingNumber.SelfBillingIndicator ? SelfBillingIndicator.Item1 : SelfBillingIndicator.Item0,
                    CustomerTaxID = document.CustomerTaxID,
                    CustomerTaxIDCountry = document.CustomerCountry,
                },
                InvoiceStatus = new NewInvoiceStatusType()
                {
                    InvoiceStatus = NewInvoiceStatusTypeInvoiceStatus.A,
                    InvoiceStatusDate = document.SystemModifiedDate.RemoveMilliseconds(),
                }
            };

            // Once the request is built, no exception leaves this method. Callers have to check
            // CodigoResposta for -1 to detect a failure.
            try
            {
                using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
                return (await atBilling.ChangeInvoiceStatusAsync(atRequest).ConfigureAwait(false)).ChangeInvoiceStatusResponse.Response;
            }
            catch (Exception exception)
            {
                return new ResponseType()
                {
                    CodigoResposta = -1,
                    DataOperacao = DateTime.Now,
                    Mensagem = exception.Message
                };
            }
        }

        /// <summary>
        /// Anula os Recibos na Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> ChangePaymentStatusAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            // The payment header repeats the six identifiers used by DeletePaymentAsync. The new
            // status date is the document's SystemModifiedDate without milliseconds.
            _ = Enum.TryParse(document.TypeId.ToString(), out PaymentTypeType atDocumentType);

            // The receipt is always moved to status "A".
            ChangePaymentStatusRequest atRequest = new ChangePaymentStatusRequest()
            {
                eFaturaMDVersion = "0.0.1",
                TaxRegistrationNumber = document.Organization.TaxID,
                PaymentHeader = new PaymentHeaderType()
                {
                    PaymentRefNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                    ATCUD = document.ATCUD ?? "0",
                    TransactionDate = document.DocumentDate,
                    PaymentType = atDocumentType,
                    CustomerTaxID = document.CustomerTaxID,
                    CustomerTaxIDCountry = document.CustomerCountry
                },
                PaymentStatus = new NewPaymentStatusType()
                {
                    PaymentStatus = NewPaymentStatusTypePaymentStatus.A,
                    PaymentStatusDate = document.SystemModifiedDate.RemoveMilliseconds(),
                }
            };

            try
            {
                using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
                return (await atBilling.ChangePaymentStatusAsync(atRequest).ConfigureAwait(false)).ChangePaymentStatusResponse.Response;
            }
            catch (Exception exception)
            {
                return new ResponseType()
                {
                    CodigoResposta = -1,
                    DataOperacao = DateTime.Now,
                    Mensagem = exception.Message
                };
            }
        }

        /// <summary>
        /// Anula as Guias na Autoridade Tributaria
        /// </summary>
        public async Task<ResponseType> ChangeWorkStatusAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log)
        {
            // The header fields match those in DeleteWorkAsync, so deletion and status change
            // identify a work document the same way.
            _ = Enum.TryParse(document.TypeId.ToString(), out WorkTypeType atDocumentType);

            // The work document is always moved to status "A".
            ChangeWorkStatusRequest atRequest = new ChangeWorkStatusRequest()
            {
                eFaturaMDVersion = "0.0.1",
                TaxRegistrationNumber = document.Organization.TaxID,
                WorkHeader = new WorkHeaderType()
                {
                    ATCUD = document.ATCUD ?? "0",
                    CustomerTaxID = document.CustomerTaxID,
                    CustomerTaxIDCountry = document.CustomerCountry,
                    DocumentNumber = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", document.TypeId, document.BillingNumber.Code, document.Number),
                    WorkDate = document.DocumentDate,
                    WorkType = atDocumentType
                },
                WorkStatus = new NewWorkStatusType()
                {
                    WorkStatus = NewWorkStatusTypeWorkStatus.A,
                    WorkStatusDate = document.SystemModifiedDate.RemoveMilliseconds()
                }
            };

            try
            {
                using FaturacaoAT atBilling = FaturacaoAT.Create(fiscal.UserID, this.hashService.UnprotectString(fiscal.UserPass, false), test, log);
                return (await atBilling.ChangeWorkStatusAsync(atRequest).ConfigureAwait(false)).ChangeWorkStatusResponse.Response;
            }
            catch (Exception exception)
            {
                return new ResponseType()
                {
                    CodigoResposta = -1,
                    DataOperacao = DateTime.Now,
                    Mensagem = exception.Message
                };
            }
        }

        /// <summary>
        /// Comunica os documentos do e-TaxFree
        /// </summary>
        public async Task<ETaxFree> SendETaxFreeAsync(FiscalComunication fiscalComunication, ETaxFree eTaxFree, DocumentHeader documentHeader, Organization organization, bool log)
        {
            // A stored QR code means the sale was already registered. The object is returned
            // untouched, and no new submission is made.
            if (!string.IsNullOrWhiteSpace(eTaxFree.QrCode))
            {
                return eTaxFree;
            }

            bool atTest = true;

            // The tax-free client is always created with test false, and this method has no test
            // parameter.
            atTest = false;

            // atBuyer is typed as object because TaxFreeComm.Item takes either a
            // previous-registration reference or a full BuyerType.
            object atBuyer = null;

            // When a previous registration code exists, the buyer is referred to by that code and
            // the document number. Otherwise full traveller details are sent.
            if (!string.IsNullOrWhiteSpace(eTaxFree.PreviousRegistryCode))
            {
                atBuyer = new PreviousTaxFreeCommType()
                {
                    IdentityDocNumber = eTaxFree.TravelerCardNumber,
                    TaxFreeCommCode = eTaxFree.PreviousRegistryCode
                };
            }
            else
            {
                // An unrecognised document type parses to the enum default.
                _ = Enum.TryParse(eTaxFree.TravelerCardType, out IdentityDocTypeType docType);

                // The birth date is assigned without any Specified flag. SaveETaxFreeXml, by
                // contrast, sets BirthDateSpecified in its file version.
                atBuyer = new BuyerType()
                {
                    Name = eTaxFree.TravelerName,
                    IdentityDoc = new IdentityDocType()
                    {
                        CountryCode = eTaxFree.TravelerCardCountry,
                        Number = eTaxFree.TravelerCardNumber,
                        Type = docType
                    },
                    ResidenceCountryCode = eTaxFree.TravelerResidenceCountry,
                    TaxRegistrationNumber = eTaxFree.TravelerTaxID,
                    BirthDate = eTaxFree.TravelerBirthdate
                };
            }

            // HashTermination takes the characters at positions 0, 10, 20 and 30 of HashString, so
            // the hash must be at least 31 characters long. A shorter one throws
            // IndexOutOfRangeException and a null one NullReferenceException, before anything is
            // sent.
            InvoiceIdentifiersType atInvoice = new InvoiceIdentifiersType
            {
                InvoiceNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", documentHeader.TypeId, documentHeader.BillingNumber.Code, documentHeader.Number),
                HashTermination = string.Format("{0}{1}{2}{3}", documentHeader.HashString[0], documentHeader.HashString[10], documentHeader.HashString[20], documentHeader.HashString[30])
            };

            List<InvoiceLineType> atLines = new List<InvoiceLineType>();

            // A null Lines collection throws here, while an empty one sends an empty invoice line
            // list.
            foreach (ETaxFreeLine line in eTaxFree.Lines)
            {
                // SerialNumbers is split on '|'. "S1|S2" becomes two entries, null stays null, and
                // an empty string becomes one empty entry.
                atLines.Add(new InvoiceLineType()
                {
                    ProductClass = line.ProductClass,
                    ProductDescription = line.ProductDescription,
                    SerialNumbersList = line.SerialNumbers?.Split('|'),
                    Quantity = line.Quantity,
                    TaxBaseTotal = line.TaxBaseTotal,
                });
            }

            List<CalculatedTaxType> atTaxes = new List<CalculatedTaxType>();

            // One calculated tax is added per summary from GetTaxResume, in the order it yields
            // them. The summary's TaxCode goes into TaxPercentage.
            foreach (TaxSummary line in eTaxFree.GetTaxResume())
            {
                atTaxes.Add(new CalculatedTaxType()
                {
                    TaxPercentage = line.TaxCode,
                    TaxAmount = line.TaxAmount,
                });
            }

            // The requester and the seller both use the organization's tax ID. The seller email is
            // null when the organization has no Contact. Both refund totals are the document's
            // VATValue, and the invoice's RefundableAmount is fixed at 0. NumberOfEntries is "1"
            // to match the single-element InvoicesList.
            TaxFreeSubmissionRequest atRequest = new TaxFreeSubmissionRequest
            {
                RequestHeader = new RequestHeaderType
                {
                    SoftwareProvider = new SoftwareProviderType
                    {
                        ProductCompanyTaxID = "YOUR_PRODUCER_TAX_ID",
                        SoftwareCertificateNumber = "YOUR_SOFTWARE_CERTIFICATE_NUMBER"
                    },
                    RequesterTaxID = organization.TaxID
                },
                TaxFreeComm = new TaxFreeCommType
                {
                    Seller = new CompanyType
                    {
                        TaxRegistrationNumber = organization.TaxID,
                        BusinessName = organization.BusinessName,
                        Email = organization.Contact?.Email
                    },
                    Item = atBuyer,
                    Refund = new RefundType()
                    {
                        GuaranteeTotal = documentHeader.VATValue,
                        CalculatedTaxTotal = documentHeader.VATValue,
                    },
                    Invoices = new InvoicesType
                    {
                        NumberOfEntries = "1",
                        InvoicesList = new InvoiceType[]
                        {
                            new InvoiceType()
                            {
                                // The invoice type is sent as the text of the DocumentType member
                                // name.
                                InvoiceType1 = documentHeader.TypeId.ToString(),
                                Item = atInvoice,
                                InvoiceDate = documentHeader.DocumentDate,
                                GrossTotal = documentHeader.Total,
                                CalculatedTaxes = atTaxes.ToArray(),
                                RefundableAmount = 0,
                                InvoiceLinesList = atLines.ToArray()
                            }
                        }
                    }
                }
            };

            using ETaxFreeAT service = ETaxFreeAT.Create(fiscalComunication.UserID, this.hashService.UnprotectString(fiscalComunication.UserPass, false), atTest, log);
            // No try surrounds the call. A service failure throws, and eTaxFree keeps whatever it
            // held before.
            TaxFreeSubmissionResponse atResponse = await service.TaxFreeSubmissionAsync(atRequest).ConfigureAwait(false);

            // The QR code and registration code are stored only when the response carries a
            // registration. Return info is copied separately, so a rejection still records its
            // code and message.
            if (atResponse?.TaxFreeCommRegistration != null)
            {
                eTaxFree.QrCode = atResponse.TaxFreeCommRegistration.QRCodeContent;
                eTaxFree.TaxFreeCommCode = atResponse.TaxFreeCommRegistration.TaxFreeCommCode;
            }

            if (atResponse?.ReturnInfo != null)
            {
                eTaxFree.ReturnCode = atResponse.ReturnInfo.ReturnCode;
                eTaxFree.ReturnMessage = atResponse.ReturnInfo.ReturnMessage;
            }

            // The same instance is returned after being changed in place. If it is stored with its
            // QR code, a later call returns at the guard.
            return eTaxFree;
        }

        /// <summary>
        /// Cancela os documentos e Taxa do e-TaxFree
        /// </summary>
        public async Task<ETaxFree> CancelETaxFreeAsync(FiscalComunication fiscalComunication, string requesterTaxID, string taxFreeCommCode, ETaxFree eTaxFree, bool log)
        {
            // A recorded annulment time means the sale was already cancelled. The object is
            // returned untouched.
            if (eTaxFree.AnnulmentDateTime != null)
            {
                return eTaxFree;
            }

            bool atTest = true;

            // The annulment client is likewise always created with test false.
            atTest = false;

            // The tax ID and commission code come from the arguments, not from eTaxFree. The
            // eTaxFree object only receives the result fields.
            TaxFreeAnnulmentRequest atRequest = new TaxFreeAnnulmentRequest()
            {
                RequesterTaxID = requesterTaxID,
                TaxFreeCommCode = taxFreeCommCode
            };

            using ETaxFreeAT service = ETaxFreeAT.Create(fiscalComunication.UserID, this.hashService.UnprotectString(fiscalComunication.UserPass, false), atTest, log);
            // Exceptions from the service are not caught. When one is thrown, eTaxFree is left
            // unchanged.
            TaxFreeAnnulmentResponse atResponse = await service.TaxFreeAnnulmentAsync(atRequest).ConfigureAwait(false);

            // A null response leaves the object unchanged.
            if (atResponse != null)
            {
                // Once AnnulmentDateTime holds a value, the guard at the top returns before any
                // further annulment request is made.
                eTaxFree.AnnulmentDateTime = atResponse.AnnulmentDateTime;
                eTaxFree.AnnulmentReturnCode = atResponse.ReturnInfo.ReturnCode;
                eTaxFree.AnnulmentReturnMessage = atResponse.ReturnInfo.ReturnMessage;
            }
            return eTaxFree;
        }

        /// <summary>
        /// Gravar em disco ficheiro com a informação do e-TaxFree
        /// </summary>
        public async Task<string> SaveETaxFreeXml(ETaxFree eTaxFree, DocumentHeader documentHeader, Organization organization, string filename)
        {
            // An unrecognised document type parses to the enum default.
            _ = Enum.TryParse(eTaxFree.TravelerCardType, out ETaxFreeXml.IdentityDocTypeType docType);

            // The file always holds full traveller details, with the birth date marked as
            // specified. Unlike SendETaxFreeAsync, there is no branch for a previous registration
            // code. These types come from the ETaxFreeXml namespace, separate from the web-service
            // ones, so changing one mapping does not change the other.
            ETaxFreeXml.BuyerType atBuyer = new ETaxFreeXml.BuyerType()
            {
                Name = eTaxFree.TravelerName,
                IdentityDoc = new ETaxFreeXml.IdentityDocType()
                {
                    CountryCode = eTaxFree.TravelerCardCountry,
                    Number = eTaxFree.TravelerCardNumber,
                    Type = docType
                },
                ResidenceCountryCode = eTaxFree.TravelerResidenceCountry,
                TaxRegistrationNumber = eTaxFree.TravelerTaxID,
                BirthDate = eTaxFree.TravelerBirthdate,
                BirthDateSpecified = true
            };

            // This is built as in SendETaxFreeAsync, with the same rule that HashString needs at
            // least 31 characters.
            ETaxFreeXml.InvoiceIdentifiersType atInvoice = new ETaxFreeXml.InvoiceIdentifiersType
            {
                InvoiceNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", documentHeader.TypeId, documentHeader.BillingNumber.Code, documentHeader.Number),
                HashTermination = string.Format("{0}{1}{2}{3}", documentHeader.HashString[0], documentHeader.HashString[10], documentHeader.HashString[20], documentHeader.HashString[30])
            };

            List<ETaxFreeXml.InvoiceLineType> atLines = new List<ETaxFreeXml.InvoiceLineType>();

            foreach (ETaxFreeLine line in eTaxFree.Lines)
            {
                // Lines are mapped exactly as for the web-service submission, including the '|'
                // split of serial numbers.
                atLines.Add(new ETaxFreeXml.InvoiceLineType()
                {
                    ProductClass = line.ProductClass,
                    ProductDescription = line.ProductDescription,
                    SerialNumbersList = line.SerialNumbers?.Split('|'),
                    Quantity = line.Quantity,
                    TaxBaseTotal = line.TaxBaseTotal,
                });
            }

            List<ETaxFreeXml.CalculatedTaxType> atTaxes = new List<ETaxFreeXml.CalculatedTaxType>();

            foreach (TaxSummary line in eTaxFree.GetTaxResume())
            {
                atTaxes.Add(new ETaxFreeXml.CalculatedTaxType()
                {
                    TaxPercentage = line.TaxCode,
                    TaxAmount = line.TaxAmount,
                });
            }

            // The transaction type depends only on VATValue. A value of 23.00 selects
            // ComLiquidaçãodeIVA, while 0 or a negative value selects
            // SemPagamentodeCauçãonemLiquidaçãodeIVA. The refund amount comes from
            // eTaxFree.Refund. Unlike the submission, there is no seller email, gross total or
            // refund guarantee.
            ETaxFreeXml.TaxFreeFileUploadType atDocument = new ETaxFreeXml.TaxFreeFileUploadType
            {
                Seller = new ETaxFreeXml.CompanyType
                {
                    TaxRegistrationNumber = organization.TaxID,
                    BusinessName = organization.BusinessName
                },
                Buyer = atBuyer,
                Refund = new ETaxFreeXml.RefundType()
                {
                    RefundableAmount = eTaxFree.Refund,
                    RefundableAmountSpecified = true,
                    TransactionType = documentHeader.VATValue > 0 ? ETaxFreeXml.RefundTypeTransactionType.ComLiquidaçãodeIVA : ETaxFreeXml.RefundTypeTransactionType.SemPagamentodeCauçãonemLiquidaçãodeIVA,
                    TransactionTypeSpecified = true,
                },
                Invoice = new ETaxFreeXml.InvoiceType()
                {
                    InvoiceType1 = documentHeader.TypeId.ToString(),
                    Item = atInvoice,
                    InvoiceDate = documentHeader.DocumentDate,
                    CalculatedTaxes = atTaxes.ToArray(),
                    InvoiceLinesList = atLines.ToArray()
                }
            };

            // A successful save returns an empty string. A failure returns the exception message
            // instead of throwing.
            try
            {
                // Building the object above can still throw before this point, for example on a
                // short HashString. Only the writing step is turned into a returned message.
                await SaveXml(filename, atDocument).ConfigureAwait(false);
                return string.Empty;
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// This reads an XML file holding a transport-document response envelope and fills a
        /// StockMovementResponse from it, without contacting the service.
        /// </summary>
        public StockMovementResponse ReadXml(string filePath)
        {
            // XElement.Load throws when the file is missing or is not well-formed XML. Nothing
            // here catches that, so the caller receives the exception.
            XElement xml = XElement.Load(filePath);
            // The namespace must match the file exactly, scheme and trailing slash included. Any
            // difference means no response element is found, and the result has no statuses,
            // number or code.
            XNamespace ns = "https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/";
            // This is the SOAP 1.1 envelope namespace, used only to locate Fault elements.
            XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";

            // Only the response element itself is namespaced. Its children (ResponseStatus,
            // DocumentNumber, ATDocCodeID) are looked up without a namespace, so they must be
            // unqualified in the saved file.
            IEnumerable<XElement> atResponse = xml.Descendants(ns + "envioDocumentoTransporteResponseElem");
            // ResponseStatus is searched at any depth under the response element. DocumentNumber
            // and ATDocCodeID count only as direct children.
            IEnumerable<XElement> atStatus = atResponse.Descendants("ResponseStatus");
            IEnumerable<XElement> atNumber = atResponse.Elements("DocumentNumber");
            IEnumerable<XElement> atCode = atResponse.Elements("ATDocCodeID");
            // Faults are searched anywhere in the file, not only inside the response element.
            IEnumerable<XElement> atFault = xml.Descendants(soapNs + "Fault");

            StockMovementResponse ok = new StockMovementResponse();
            List<ResponseStatus> statuses = new List<ResponseStatus>();
            // Status entries take priority. SOAP Fault entries are read only when no
            // ResponseStatus exists. If neither is present, ResponseStatus ends up as an empty
            // array, not null.
            if (atStatus.Any())
            {
                foreach (XElement status in atStatus)
                {
                    // A status without ReturnCode or ReturnMessage still yields an entry, with
                    // that field null.
                    XElement atReturnCode = status.Element("ReturnCode");
                    XElement atReturnMessage = status.Element("ReturnMessage");

                    statuses.Add(new ResponseStatus() { ReturnCode = atReturnCode?.Value, ReturnMessage = atReturnMessage?.Value });
                }
            }
            else if (atFault.Any())
            {
                foreach (XElement fault in atFault)
                {
                    // faultcode and faultstring are read as unqualified children, as they appear
                    // in SOAP 1.1 faults.
                    XElement atReturnCode = fault.Element("faultcode");
                    XElement atReturnMessage = fault.Element("faultstring");

                    statuses.Add(new ResponseStatus() { ReturnCode = atReturnCode?.Value, ReturnMessage = atReturnMessage?.Value });
                }
            }
            ok.ResponseStatus = statuses.ToArray();

            // Only the first DocumentNumber and ATDocCodeID are kept. When they are absent, those
            // properties stay null.
            if (atNumber.Any())
            {
                ok.DocumentNumber = atNumber.ElementAt(0).Value;
            }

            if (atCode.Any())
            {
                ok.ATDocCodeID = atCode.ElementAt(0).Value;
            }
            return ok;
        }

        /// <summary>
        /// The file is overwritten if it exists and is encoded as UTF-8 with indentation. Async
        /// must be on for FlushAsync, and serialization itself still runs synchronously.
        /// </summary>
        public async Task SaveXml<T>(string filename, T data)
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Encoding = System.Text.Encoding.UTF8,
                Indent = true,
                Async = true
            };

            using XmlWriter writer = XmlWriter.Create(filename, settings);
            // The serializer is built for the compile-time type T, not for the runtime type of
            // data.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(writer, data);
            // The flush completes before the writer is disposed at the end of the method.
            await writer.FlushAsync().ConfigureAwait(false);
        }
    }
}
