// database
using Dapper;

// csharp
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

// evnezo
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.SAFE;
using EvneZo.Models.SaftV4;
// SaftV4.X names the SAF-T classes; unqualified Customer/Supplier are the app's own.
using SaftV4 = EvneZo.Models.SaftV4;
using Customer = EvneZo.Models.Customer;
using Supplier = EvneZo.Models.Supplier;

namespace EvneZo.Services.Database;

public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
{
    #region Faturação

    /// <summary>
    /// Obtem as faturas realizadas pelo cliente
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceSelfBillingV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        // Runs on the same open connection before the header query, so whatever it sets up on that
        // connection is in place when the query executes.
        InitBillingDocumentTypes(connection);
        // provider
        string commandProvider = GetSqlCommand("SaftInvoicesDocumentsSelfBillingV4");
        // Dapper's Query buffers by default, so every row is read into memory before the using
        // block disposes the connection. Passing buffered: false here would hand back a sequence
        // that reads from a closed connection.
        var provider = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoice>(commandProvider, new { start, end, deviceId, invoiceType = (int)invoiceType });
        return provider;
    }

    /// <summary>
    /// Obtem as facturas emitidas pelo cliente 
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <param name="customer"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId, Customer customer)
    {
        using DbConnection connection = InitConnection(true, false);
        InitBillingDocumentTypes(connection);
        // provider
        string commandProvider = GetSqlCommand("SaftInvoicesDocumentsSelfBillingCustomerV4");
        // The customer is matched on both Id and DeviceId, so a customer with the same Id on
        // another device is not included. customer must not be null, or reading customer.Id
        // throws.
        var provider = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoice>(commandProvider, new { start, end, deviceId, invoiceType = (int)invoiceType, customerId = customer.Id, customerDeviceId = customer.DeviceId });
        return provider;
    }

    /// <summary>
    /// Obtem as facturas recebidas pelo cliente para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <param name="supplier"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId, Supplier supplier)
    {
        using DbConnection connection = InitConnection(true, false);
        // The invoice header overloads call this before querying, but the line queries below do
        // not.
        InitBillingDocumentTypes(connection);
        string provider = GetSqlCommand("SaftInvoicesDocumentsSelfBillingSupplierV4");
        // The supplier is matched on both Id and DeviceId, in the same way as the customer
        // overload. supplier must not be null.
        var supplierDoc = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoice>(provider, new { start, end, deviceId, invoiceType = (int)invoiceType, supplierId = supplier.Id, supplierDeviceId = supplier.DeviceId });
        return supplierDoc;
    }

    /// <summary>
    /// Obtem as linhas dos documentos
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandFooter = GetSqlCommand("SaftInvoicesDocumentLinesV4");
        // The enum is cast to int, so the SQL receives the numeric document type. A null deviceId
        // is passed to the query as a database NULL.
        var footerDocLines = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine>(commandFooter, new { start, end, deviceId, invoiceType = (int)invoiceType });
        return footerDocLines;

    }

    /// <summary>
    /// Obtem as linhas dos documentos de autofaturação
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineSelfBillingV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandFooter = GetSqlCommand("SaftInvoicesDocumentLinesSelfBillingV4");
        var footerDocLines = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine>(commandFooter, new { start, end, deviceId, invoiceType = (int)invoiceType });
        return footerDocLines;
    }

    /// <summary>
    /// Obtem as linhas dos documentos emitidos pelo cliente
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <param name="customer"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId, Customer customer)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandFooter = GetSqlCommand("SaftInvoicesDocumentLinesSelfBillingCustomerV4");
        // The line query takes the same customer Id and DeviceId pair as the header query. Keep
        // them in step, or lines will not match their headers.
        var footerDocLines = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine>(commandFooter, new { start, end, deviceId, invoiceType = (int)invoiceType, customerId = customer.Id, customerDeviceId = customer.DeviceId });
        return footerDocLines;
    }

    /// <summary>
    /// Obtem as linhas de documentos recebidos pelo cliente
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <param name="supplier"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine> SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId, Supplier supplier)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandFooter = GetSqlCommand("SaftInvoicesDocumentLinesSelfBillingSupplierV4");
        // The line query takes the same supplier Id and DeviceId pair as the header query. Keep
        // them in step, or lines will not match their headers.
        var footerDocLines = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceLine>(commandFooter, new { start, end, deviceId, invoiceType = (int)invoiceType, supplierId = supplier.Id, supplierDeviceId = supplier.DeviceId });
        return footerDocLines;
    }

    /// <summary>
    /// Obtem as retenções
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.WithholdingTax> SaftInvoiceWithholdingTaxes(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandInvoices = GetSqlCommand(nameof(SaftInvoiceWithholdingTaxes));
        // This query has no document type parameter, so it covers every withholding tax the SQL
        // selects for the period and device.
        var invoices = connection.Query<SaftV4.WithholdingTax>(commandInvoices, new { start, end, deviceId });
        return invoices;
    }

    /// <summary>
    /// Obtem documentos de transporte para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsMovementOfGoodsStockMovement> SaftGetSourceDocumentsMovementOfGoodsStockMovementV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandStockMovement = GetSqlCommand("SaftMovementGoodsDocumentsV4");
        var stockMovement = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovement>(commandStockMovement, new { start, end, deviceId });
        return stockMovement;
    }

    /// <summary>
    /// Obtem os documentos de pagamento para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsPaymentsPayment> SaftGetSourceDocumentsPaymentsPaymentV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandPayment = GetSqlCommand("SaftPaymentDocumentsV4");
        var payment = connection.Query<SaftV4.SourceDocumentsPaymentsPayment>(commandPayment, new { start, end, deviceId });
        return payment;
    }

    /// <summary>
    /// Obtem as linhas dos documentos de pagamento para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsPaymentsPaymentLine> SaftGetSourceDocumentsPaymentsPaymentLineV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        // Payment lines reuse the invoice line query. Only the document type changes between the
        // two calls.
        string commandPayament = GetSqlCommand("SaftInvoicesDocumentLinesV4");
        var paymentLines = connection.Query<SaftV4.SourceDocumentsPaymentsPaymentLine>(commandPayament, new { start, end, deviceId, invoiceType = (int)DocumentType.RG });
        var pagamentoFatRelRecibo = connection.Query<SaftV4.SourceDocumentsPaymentsPaymentLine>(commandPayament, new { start, end, deviceId, invoiceType = (int)DocumentType.RC });
        // RC lines come first and RG lines after. Any consumer that relies on order will see them
        // in that sequence.
        return pagamentoFatRelRecibo.Concat(paymentLines);
    }

    /// <summary>
    /// Obtem os documentos de trabalho para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsWorkingDocumentsWorkDocument> SaftGetSourceDocumentsWorkingDocumentsWorkDocumentV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandWrkDocDocuments = GetSqlCommand("SaftWorkingDocumentsV4");
        // The enum is passed without an int cast. Dapper sends an enum as its underlying integer,
        // so the SQL gets the same kind of value as the cast used elsewhere.
        var wrkDocCM = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocument>(commandWrkDocDocuments, new { start, end, deviceId, documentType = DocumentType.CM });
        var wrkDocOR = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocument>(commandWrkDocDocuments, new { start, end, deviceId, documentType = DocumentType.OR });
        var wrkDocFC = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocument>(commandWrkDocDocuments, new { start, end, deviceId, documentType = DocumentType.FC });
        var wrkDocCC = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocument>(commandWrkDocDocuments, new { start, end, deviceId, documentType = DocumentType.CC });
        // The four result sets are combined in a fixed order: CM, then OR, then FC, then CC.
        var docs = new List<SaftV4.SourceDocumentsWorkingDocumentsWorkDocument>();
        if (wrkDocCM != null && wrkDocCM.Any())
            docs.AddRange(wrkDocCM);
        if (wrkDocOR != null && wrkDocOR.Any())
            docs.AddRange(wrkDocOR);
        if (wrkDocFC != null && wrkDocFC.Any())
            docs.AddRange(wrkDocFC);
        if (wrkDocCC != null && wrkDocCC.Any())
            docs.AddRange(wrkDocCC);

        // The headers are returned as an array. The matching lines method returns the List itself.
        return docs.ToArray();
    }

    /// <summary>
    /// Obtem as linhas dos documentos de trabalho para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine> SaftGetSourceDocumentsWorkingDocumentsWorkDocumentLineV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandWrkDocDocumentLines = GetSqlCommand("SaftWorkingDocumentLinesV4");
        // Uses the same four types and the same order as the work document headers, so headers and
        // lines cover the same set of documents.
        var wrkDocCM = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine>(commandWrkDocDocumentLines, new { start, end, deviceId, documentType = DocumentType.CM });
        var wrkDocOR = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine>(commandWrkDocDocumentLines, new { start, end, deviceId, documentType = DocumentType.OR });
        var wrkDocFC = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine>(commandWrkDocDocumentLines, new { start, end, deviceId, documentType = DocumentType.FC });
        var wrkDocCC = connection.Query<SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine>(commandWrkDocDocumentLines, new { start, end, deviceId, documentType = DocumentType.CC });
        var docs = new List<SaftV4.SourceDocumentsWorkingDocumentsWorkDocumentLine>();
        if (wrkDocCM != null && wrkDocCM.Any())
            docs.AddRange(wrkDocCM);
        if (wrkDocOR != null && wrkDocOR.Any())
            docs.AddRange(wrkDocOR);
        if (wrkDocFC != null && wrkDocFC.Any())
            docs.AddRange(wrkDocFC);
        if (wrkDocCC != null && wrkDocCC.Any())
            docs.AddRange(wrkDocCC);

        return docs;
    }

    /// <summary>
    /// Obtem as linhas dos documentos de stock para inclusão no SAF-T
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public IEnumerable<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine> SaftGetSourceDocumentsMovementOfGoodsStockMovementLineV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        // Stock movement lines reuse the invoice line query, called once for each of five guide
        // types.
        string command = GetSqlCommand("SaftInvoicesDocumentLinesV4");
        var gtCM = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine>(command, new { start, end, deviceId, invoiceType = (int)DocumentType.GT });
        var gtEC = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine>(command, new { start, end, deviceId, invoiceType = (int)DocumentType.GR });
        var gtEM = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine>(command, new { start, end, deviceId, invoiceType = (int)DocumentType.GC });
        var gtEG = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine>(command, new { start, end, deviceId, invoiceType = (int)DocumentType.GD });
        var gtEP = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine>(command, new { start, end, deviceId, invoiceType = (int)DocumentType.GA });

        // The lines are appended in the order GT, GR, GC, GD, GA. The variable names do not match
        // the types they hold.
        var docs = new List<SaftV4.SourceDocumentsMovementOfGoodsStockMovementLine>();
        if (gtCM != null && gtCM.Any())
            docs.AddRange(gtCM);
        if (gtEC != null && gtEC.Any())
            docs.AddRange(gtEC);
        if (gtEM != null && gtEM.Any())
            docs.AddRange(gtEM);
        if (gtEG != null && gtEG.Any())
            docs.AddRange(gtEG);
        if (gtEP != null && gtEP.Any())
            docs.AddRange(gtEP);

        return docs;
    }

    /// <summary>
    /// Obtem os totais dos documentos de factura
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandFooter = GetSqlCommand("SaftInvoiceDocumentTotalsV4");
        // ToArray copies the buffered rows into a new array. Callers receive a fixed array, not a
        // lazy sequence.
        var totals = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals>(commandFooter, new { start, end, deviceId }).ToArray();
        return totals;
    }

    /// <summary>
    /// Obtem os totais dos documentos de autofaturação
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsSelfBillingV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string commandFooter = GetSqlCommand("SaftInvoiceDocumentTotalsSelfBillingV4");
        var totals = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals>(commandFooter, new { start, end, deviceId }).ToArray();
        return totals;
    }

    /// <summary>
    /// Obtem os totais dos documentos emitidos pelo cliente
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <param name="customer"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(DateTime start, DateTime end, int? deviceId, Customer customer)
    {
        using DbConnection connection = InitConnection(true, false);
        string command = GetSqlCommand("SaftInvoiceDocumentTotalsSelfBillingCustomerV4");
        // Totals for the customer use the same Id and DeviceId filter as that customer's headers
        // and lines.
        var totals = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals>(command, new { start, end, deviceId, customerId = customer.Id, customerDeviceId = customer.DeviceId }).ToArray();
        return totals;
    }

    /// <summary>
    /// Obtem os totais para os documentos recebidos pelo cliente
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <param name="supplier"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(DateTime start, DateTime end, int? deviceId, Supplier supplier)
    {
        using DbConnection connection = InitConnection(true, false);
        string command = GetSqlCommand("SaftInvoiceDocumentTotalsSelfBillingSupplierV4");
        // Totals for the supplier use the same Id and DeviceId filter as that supplier's headers
        // and lines.
        var totals = connection.Query<SaftV4.SourceDocumentsSalesInvoicesInvoiceDocumentTotals>(command, new { start, end, deviceId, supplierId = supplier.Id, supplierDeviceId = supplier.DeviceId }).ToArray();
        return totals;
    }

    /// <summary>
    /// Obtem os totais para os documentos de stock
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals[] SaftGetSourceDocumentsMovementOfGoodsStockMovementDocumentTotalsV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string command = GetSqlCommand("SaftMovementGoodsTotalsV4");
        // Stock totals and transport totals come from separate SQL commands, even though both
        // return the same totals type.
        var totals = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals>(command, new { start, end, deviceId }).ToArray();
        return totals;
    }

    /// <summary>
    /// Obtem os totais para os documentos de transporte
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals[] SaftGetTransportSourceDocumentsMovementOfGoodsStockMovementDocumentTotalsV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string command = GetSqlCommand("SaftMovementGoodsTransportTotalsV4");
        // Transport totals come from their own command, separate from the stock totals above.
        var totals = connection.Query<SaftV4.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals>(command, new { start, end, deviceId }).ToArray();
        return totals;
    }

    /// <summary>
    /// Obtem os totais dos documentos de pagamento
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    public SaftV4.SourceDocumentsPaymentsPaymentDocumentTotals[] SaftGetSourceDocumentsPaymentsPaymentDocumentTotalsV4(DateTime start, DateTime end, int? deviceId)
    {
        using DbConnection connection = InitConnection(true, false);
        string command = GetSqlCommand("SaftPaymentDocumentTotalsV4");
        // Payment totals take no document type parameter, so this one query covers both RG and
        // RC, unlike the line query.
        var totals = connection.Query<SaftV4.SourceDocumentsPaymentsPaymentDocumentTotals>(command, new { start, end, deviceId }).ToArray();
        return totals;
    }

    #endregion
}
