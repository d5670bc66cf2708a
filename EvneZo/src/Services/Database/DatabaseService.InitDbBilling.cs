/*
 * Merges an incoming billing data bundle into the local database in one transaction, run on a
 * thread-pool thread through Task.Run. For each list present (billing numbers, VATs, VAT history,
 * payment mechanisms, country regions, billing settlements, retention taxes), it reads the whole
 * local table once and sorts incoming rows into inserts and updates by matching keys. It then runs
 * Dapper batch commands. Single-row settings (print, POS and fiscal communication) are inserted
 * when absent and otherwise overwritten; print and POS are overwritten only when the incoming
 * timestamp is newer. An exception inside the try block is logged and rolls everything back
 * without being rethrown.
 */
using CommunityToolkit.Mvvm.Messaging;
using Dapper;
using Humanizer;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Callers pass setLastUpdateDate as true to also stamp the organization's
        /// LastUpdateBillingDate in both the cache and the database. The returned task does not
        /// carry errors raised inside the try block, because those are caught and logged.
        /// </summary>
        public Task InitDbBillingDataAsync(BillingData billingData, bool setLastUpdateDate)
        {
            // All database calls inside are synchronous Dapper calls, so the whole merge blocks
            // one thread-pool thread rather than the caller's thread.
            return Task.Run(() =>
            {
                // The connection is disposed when the lambda ends, after the commit or the
                // rollback.
                using var connection = InitConnection(false, false);
                //UPDATE AND SAVE ANY NEW BILLING DATA
                connection.Open();
                // Every Query and Execute below receives this same transaction, so reads see rows
                // written by earlier sections and a failure anywhere undoes all sections.
                using var transaction = connection.BeginTransaction();
                try
                {
                    #region BILLING NUMBERS
                    // A null or empty list skips the section. Rows are only added or changed here,
                    // never deleted, so local rows absent from the incoming data stay as they are.
                    if (billingData.BillingNumber != null && billingData.BillingNumber.Any())
                    {
                        // Dapper buffers the result, so this is a snapshot of the table taken
                        // before any insert in this section. Each incoming row is then matched
                        // with a linear in-memory scan.
                        var dbBillingNumbers = connection.Query<BillingNumber>("SELECT * FROM BillingNumber;", null, transaction);

                        var toUpdate = new List<BillingNumber>();
                        var toInsert = new List<BillingNumber>();

                        foreach (var bn in billingData.BillingNumber)
                        {
                            // Billing numbers are matched on Id alone, so an incoming row whose Id
                            // already exists locally becomes an update even if its DeviceId
                            // differs.
                            var dbBillingNumber = dbBillingNumbers.FirstOrDefault(e => e.Id == bn.Id);
                            if (dbBillingNumber == null)
                            {
                                toInsert.Add(bn);
                            }
                            else
                            {
                                // The list holds the incoming object by reference, so the ATCode
                                // and IsActive adjustments below still reach the UPDATE even
                                // though they happen after this Add. They also change the objects
                                // inside the caller's billingData.
                                toUpdate.Add(bn);
                                // A non-blank local ATCode always wins over the incoming one. If
                                // the local value is blank or whitespace, the incoming ATCode is
                                // written instead.
                                if (!string.IsNullOrWhiteSpace(dbBillingNumber.ATCode))
                                {
                                    bn.ATCode = dbBillingNumber.ATCode;
                                }
                                // A local deactivation sticks: local false with incoming true
                                // writes false. With local true, the incoming flag is written as
                                // it is.
                                if (dbBillingNumber.IsActive == false)
                                {
                                    bn.IsActive = dbBillingNumber.IsActive;
                                }
                            }
                        }

                        if (toUpdate.Count > 0)
                        {
                            // Given a list, Dapper runs this statement once per element. Code,
                            // DemoMode, DeviceId, DocumentTypeId and OrganizationId are not in the
                            // SET list, so they keep their stored values.
                            connection.Execute("UPDATE BillingNumber SET " +
                                "ATCode=@ATCode,CanUseDefaultCustomer=@CanUseDefaultCustomer,CashVatSchema=@CashVatSchema,CopyNumber=@CopyNumber" +
                                ",DefaultPaymentMechanismId=@DefaultPaymentMechanismId,Description=@Description,EndDate=@EndDate" +
                                ",IsActive=@IsActive,IsPosVisible=@IsPosVisible,IsTaxIncluded=@IsTaxIncluded,PaperSizeId=@PaperSizeId" +
                                ",StartDate=@StartDate,ManualDocuments=@ManualDocuments,DuplicatedDocuments=@DuplicatedDocuments" +
                                ",SelfBillingIndicator=@SelfBillingIndicator" +
                                " WHERE Id=@Id;", toUpdate, transaction);
                        }
                        if (toInsert.Count > 0)
                        {
                            // Id is inserted explicitly, so local rows keep the same identifiers
                            // as the incoming data, which the Id matching above depends on.
                            connection.Execute("INSERT INTO BillingNumber " +
                                "(CanUseDefaultCustomer,CashVatSchema,Code,ATCode,CopyNumber,DefaultPaymentMechanismId,DemoMode,Description,DeviceId,DocumentTypeId" +
                                ",EndDate,Id,IsActive,IsPosVisible,IsTaxIncluded,OrganizationId,PaperSizeId,StartDate,ManualDocuments,DuplicatedDocuments,SelfBillingIndicator) " +
                                "VALUES " +
                                "(@CanUseDefaultCustomer,@CashVatSchema,@Code,@ATCode,@CopyNumber,@DefaultPaymentMechanismId,@DemoMode,@Description,@DeviceId,@DocumentTypeId" +
                                ",@EndDate,@Id,@IsActive,@IsPosVisible,@IsTaxIncluded,@OrganizationId,@PaperSizeId,@StartDate,@ManualDocuments,@DuplicatedDocuments,@SelfBillingIndicator);", toInsert, transaction);
                        }
                    }
                    #endregion

                    #region VATS
                    // Same snapshot, match-by-Id and split pattern as billing numbers, but
                    // incoming values are written unchanged.
                    if (billingData.Vats != null && billingData.Vats.Any())
                    {
                        var dbVats = connection.Query<Vat>("SELECT * FROM Vat;", null, transaction);
                        var toUpdate = new List<Vat>();
                        var toInsert = new List<Vat>();
                        foreach (var v in billingData.Vats)
                        {
                            var dbVat = dbVats.FirstOrDefault(e => e.Id == v.Id);
                            if (dbVat == null)
                            {
                                toInsert.Add(v);
                            }
                            else
                            {
                                toUpdate.Add(v);
                            }
                        }
                        if (toUpdate.Count > 0)
                        {
                            // DeviceId and OrganizationId are left out, so an existing VAT keeps
                            // the owner it was first inserted with.
                            connection.Execute("UPDATE Vat SET " +
                                "Code=@Code,CountryId=@CountryId,Description=@Description,IsActive=@IsActive,RegionId=@RegionId " +
                                "WHERE Id=@Id;", toUpdate, transaction);
                        }

                        if (toInsert.Count > 0)
                        {
                            connection.Execute("INSERT INTO Vat (Code,CountryId,Description,DeviceId,Id,IsActive,OrganizationId,RegionId) " +
                                "VALUES (@Code,@CountryId,@Description,@DeviceId,@Id,@IsActive,@OrganizationId,@RegionId);", toInsert, transaction);
                        }
                    }

                    // Runs after the Vat section in the same transaction, so a history row's VatId
                    // can refer to a VAT inserted earlier in this run.
                    if (billingData.VatHistory != null && billingData.VatHistory.Any())
                    {
                        var dbVatHistory = connection.Query<VatHistory>("SELECT * FROM VatHistory;", null, transaction);
                        var toUpdate = new List<VatHistory>();
                        var toInsert = new List<VatHistory>();
                        foreach (var v in billingData.VatHistory)
                        {
                            var dbVat = dbVatHistory.FirstOrDefault(e => e.Id == v.Id);
                            if (dbVat == null)
                            {
                                toInsert.Add(v);
                            }
                            else
                            {
                                toUpdate.Add(v);
                            }
                        }
                        if (toUpdate.Count > 0)
                        {
                            // VatId is not updated, so an existing history row stays attached to
                            // the VAT it was inserted with.
                            connection.Execute("UPDATE VatHistory SET " +
                                "EndDate=@EndDate,ExemptionCode=@ExemptionCode,ExemptionDetails=@ExemptionDetails,StartDate=@StartDate,Tax=@Tax " +
                                "WHERE Id=@Id;", toUpdate, transaction);
                        }

                        if (toInsert.Count > 0)
                        {
                            connection.Execute("INSERT INTO VatHistory (EndDate,ExemptionCode,ExemptionDetails,Id,StartDate,Tax,VatId) " +
                                "VALUES (@EndDate,@ExemptionCode,@ExemptionDetails,@Id,@StartDate,@Tax,@VatId);", toInsert, transaction);
                        }
                    }
                    #endregion

                    #region PAYMENT MECHANISM
                    // Payment mechanisms are matched on Id alone in this first pass.
                    if (billingData.PaymentMechanisms != null && billingData.PaymentMechanisms.Any())
                    {
                        var dbPaymentMechanisms = connection.Query<PaymentMechanism>("SELECT * FROM PaymentMechanism;", null, transaction);
                        var toUpdate = new List<PaymentMechanism>();
                        var toInsert = new List<PaymentMechanism>();
                        foreach (var pm in billingData.PaymentMechanisms)
                        {
                            var dbPaymentMechanism = dbPaymentMechanisms.FirstOrDefault(e => e.Id == pm.Id);
                            if (dbPaymentMechanism == null)
                            {
                                toInsert.Add(pm);
                            }
                            else
                            {
                                toUpdate.Add(pm);
                            }
                        }
                        if (toUpdate.Count > 0)
                        {
                            // DeviceId and OrganizationId stay as stored. Only code, description,
                            // active flag and name follow the incoming data.
                            connection.Execute("UPDATE PaymentMechanism SET Code=@Code,Description=@Description,IsActive=@IsActive,Name=@Name WHERE Id=@Id;", toUpdate, transaction);
                        }

                        if (toInsert.Count > 0)
                        {
                            connection.Execute("INSERT INTO PaymentMechanism (Code,Description,DeviceId,Id,IsActive,Name,OrganizationId) " +
                                "VALUES (@Code,@Description,@DeviceId,@Id,@IsActive,@Name,@OrganizationId);", toInsert, transaction);
                        }
                    }
                    #endregion

                    #region COUNTRY REGION
                    // Country regions are matched on Id and carry no device or organization
                    // columns.
                    if (billingData.CountryRegions != null && billingData.CountryRegions.Any())
                    {
                        var dbCountryRegions = connection.Query<CountryRegion>("SELECT * FROM CountryRegion;", null, transaction);
                        var toUpdate = new List<CountryRegion>();
                        var toInsert = new List<CountryRegion>();
                        foreach (var cr in billingData.CountryRegions)
                        {
                            var dbCr = dbCountryRegions.FirstOrDefault(e => e.Id == cr.Id);
                            if (dbCr == null)
                            {
                                toInsert.Add(cr);
                            }
                            else
                            {
                                toUpdate.Add(cr);
                            }
                        }
                        if (toUpdate.Count > 0)
                        {
                            connection.Execute("UPDATE CountryRegion SET CountryId=@CountryId,Region=@Region,RegionDescription=@RegionDescription WHERE Id=@Id;", toUpdate, transaction);
                        }
                        if (toInsert.Count > 0)
                        {
                            connection.Execute("INSERT INTO CountryRegion (CountryId,Id,Region,RegionDescription) " +
                                "VALUES (@CountryId,@Id,@Region,@RegionDescription);", toInsert, transaction);
                        }
                    }
                    #endregion

                    #region BILLING SETTLEMENT
                    // Settlements use the pair Id and DeviceId as their key, so the same Id under
                    // two devices is two separate rows.
                    if (billingData.BillingSettlements != null && billingData.BillingSettlements.Any())
                    {
                        var dbBs = connection.Query<BillingSettlement>("SELECT * FROM BillingSettlement;", null, transaction);
                        var toUpdate = new List<BillingSettlement>();
                        var toInsert = new List<BillingSettlement>();
                        foreach (var pm in billingData.BillingSettlements)
                        {
                            // The match must use both fields to agree with the WHERE clause of the
                            // UPDATE. Matching on Id alone could route a row to an UPDATE that
                            // changes nothing.
                            var dbBillingSettlement = dbBs.FirstOrDefault(e => e.Id == pm.Id && e.DeviceId == pm.DeviceId);
                            if (dbBillingSettlement == null)
                            {
                                toInsert.Add(pm);
                            }
                            else
                            {
                                toUpdate.Add(pm);
                            }
                        }
                        if (toUpdate.Count > 0)
                        {
                            // Only Code, Discount and PaymentInDays change on an existing
                            // settlement. OrganizationId keeps its stored value.
                            connection.Execute("UPDATE BillingSettlement SET Code=@Code,Discount=@Discount,PaymentInDays=@PaymentInDays " +
                                "WHERE Id=@Id AND DeviceId=@DeviceId;", toUpdate, transaction);
                        }

                        if (toInsert.Count > 0)
                        {
                            connection.Execute("INSERT INTO BillingSettlement (Code,DeviceId,Discount,Id,OrganizationId,PaymentInDays) " +
                                "VALUES (@Code,@DeviceId,@Discount,@Id,@OrganizationId,@PaymentInDays);", toInsert, transaction);
                        }
                    }
                    #endregion

                    #region PAYMENT MECHANISM
                    // A second pass re-reads the table, so it already sees rows the first pass
                    // inserted. It inserts only incoming mechanisms whose Id and DeviceId pair is
                    // still absent.
                    if (billingData.PaymentMechanisms != null && billingData.PaymentMechanisms.Any())
                    {
                        var dbPaymentMechanisms = connection.Query<PaymentMechanism>("SELECT * FROM PaymentMechanism;", null, transaction);
                        var toInsert = new List<PaymentMechanism>();
                        foreach (var pm in billingData.PaymentMechanisms)
                        {
                            // Example: a local row with Id 5 and DeviceId 1, and an incoming row
                            // with Id 5 and DeviceId 2. The first pass updated it by Id, and this
                            // check then finds no matching pair and queues it for insert.
                            if (!dbPaymentMechanisms.Any(c => c.Id == pm.Id && c.DeviceId == pm.DeviceId))
                                toInsert.Add(pm);
                        }

                        if (toInsert.Count > 0)
                        {
                            // This column list omits Name, so a row inserted here gets whatever
                            // the table gives an unspecified Name.
                            connection.Execute("INSERT INTO PaymentMechanism " +
                                "(Id,DeviceId,Code,Description,IsActive,OrganizationId) " +
                                "VALUES " +
                                "(@Id,@DeviceId,@Code,@Description,@IsActive,@OrganizationId);", toInsert, transaction);
                        }
                    }
                    #endregion

                    #region FISCAL COMUNICATION
                    // Fiscal settings are a single object, so null means no change. There is no
                    // timestamp check for them.
                    if (billingData.Fiscal is not null)
                    {
                        UpdateFiscalComunication(billingData.Fiscal, connection, transaction);
                    }
                    #endregion

                    #region RETENTION TAX
                    // The table is read once before the loop, so every call receives the same
                    // snapshot. Rows inserted by one iteration are not visible to later iterations
                    // through dbTaxes.
                    if (billingData.RetentionTaxes != null && billingData.RetentionTaxes.Any())
                    {
                        var dbTaxes = connection.Query<RetentionTax>("SELECT * FROM RetentionTax;", null, transaction);
                        foreach (var tax in billingData.RetentionTaxes)
                        {
                            // Each retention tax is merged by UpdateRetentionTax against the
                            // snapshot, using the shared connection and transaction.
                            UpdateRetentionTax(tax, dbTaxes, connection, transaction);
                        }
                    }
                    #endregion

                    #region PRINT CONFIGURATION
                    // Print configuration is handled as a single-row table: the first row read
                    // decides between insert and update, with no key filter.
                    if (billingData.PrintConfigurations != null)
                    {
                        var printConfig = connection.QueryFirstOrDefault<PrintConfiguration>("SELECT * FROM PrintConfiguration", null, transaction);
                        // An empty table takes the incoming object as it is, including its Id,
                        // DeviceId and OrganizationId.
                        if (printConfig == null)
                        {
                            //INSERT
                            connection.Execute(@"INSERT INTO PrintConfiguration 
(AutoFit,BanckingOther,DeviceId,FooterMessage1,FooterMessage2,FooterMessage3,GiftFooterMessage,
GroupSameProducts,IBAN,Id,LastModifiedDate,NIB,OrganizationId,PrintBarcode,PrintBillingSettlementValue,
PrintDiscountLines,PrintGroup,PrintLineDescription,ReportLeftMargin,ReportWidth,ShowCashDesckLines,
ShowCashDeskValues,ShowChange,ShowContact,ShowContactCellPhone,ShowContactEmail,ShowContactFax,
ShowContactWebsite,ShowDevice,ShowDocumentsCreated,ShowOperator,ShowPrintPreview,ShowQtSum,ShowTaxResume,
SwiftBic,TotalsByCategory,TotalsByDevice,TotalsByDocument,TotalsByPaymentMechanism,TotalsByProduct,UsePrintTool,
PrintRowNumber,PrintMeasureUnit,TotalsByWithholding) 
VALUES 
(@AutoFit,@BanckingOther,@DeviceId,@FooterMessage1,@FooterMessage2,@FooterMessage3,@GiftFooterMessage,
@GroupSameProducts,@IBAN,@Id,@LastModifiedDate,@NIB,@OrganizationId,@PrintBarcode,@PrintBillingSettlementValue,
@PrintDiscountLines,@PrintGroup,@PrintLineDescription,@ReportLeftMargin,@ReportWidth,@ShowCashDesckLines,
@ShowCashDeskValues,@ShowChange,@ShowContact,@ShowContactCellPhone,@ShowContactEmail,@ShowContactFax,
@ShowContactWebsite,@ShowDevice,@ShowDocumentsCreated,@ShowOperator,@ShowPrintPreview,@ShowQtSum,@ShowTaxResume,
@SwiftBic,@TotalsByCategory,@TotalsByDevice,@TotalsByDocument,@TotalsByPaymentMechanism,@TotalsByProduct,@UsePrintTool,
@PrintRowNumber,@PrintMeasureUnit,@TotalsByWithholding);", billingData.PrintConfigurations, transaction);
                        }
                        else if (printConfig.LastModifiedDate < billingData.PrintConfigurations.LastModifiedDate)
                        {
                            //UPDATE
                            connection.Execute(@"UPDATE PrintConfiguration SET 
AutoFit=@AutoFit,BanckingOther=@BanckingOther,FooterMessage1=@FooterMessage1,FooterMessage2=@FooterMessage2,FooterMessage3=@FooterMessage3,
GiftFooterMessage=@GiftFooterMessage,GroupSameProducts=@GroupSameProducts,IBAN=@IBAN,LastModifiedDate=@LastModifiedDate,NIB=@NIB,
PrintBarcode=@PrintBarcode,PrintBillingSettlementValue=@PrintBillingSettlementValue,PrintDiscountLines=@PrintDiscountLines,
PrintGroup=@PrintGroup,PrintLineDescription=@PrintLineDescription,ReportLeftMargin=@ReportLeftMargin,ReportWidth=@ReportWidth,
ShowCashDesckLines=@ShowCashDesckLines,ShowCashDeskValues=@ShowCashDeskValues,ShowChange=@ShowChange,ShowContact=@ShowContact,
ShowContactCellPhone=@ShowContactCellPhone,ShowContactEmail=@ShowContactEmail,ShowContactFax=@ShowContactFax,
ShowContactWebsite=@ShowContactWebsite,ShowDevice=@ShowDevice,ShowDocumentsCreated=@ShowDocumentsCreated,ShowOperator=@ShowOperator,
ShowPrintPreview=@ShowPrintPreview,ShowQtSum=@ShowQtSum,ShowTaxResume=@ShowTaxResume,SwiftBic=@SwiftBic,TotalsByCategory=@TotalsByCategory,
TotalsByDevice=@TotalsByDevice,TotalsByDocument=@TotalsByDocument,TotalsByPaymentMechanism=@TotalsByPaymentMechanism,
TotalsByProduct=@TotalsByProduct,UsePrintTool=@UsePrintTool,PrintRowNumber=@PrintRowNumber,PrintMeasureUnit=@PrintMeasureUnit,
TotalsByWithholding=@TotalsByWithholding;", billingData.PrintConfigurations, transaction);
                        }
                        // The cache is reloaded from the database rather than copied from the
                        // input, so it reflects whichever branch ran, including the no-change
                        // case.
                        cacheService.PrintConfiguration = connection.QueryFirstOrDefault<PrintConfiguration>("SELECT * FROM PrintConfiguration", null, transaction);
                    }
                    #endregion
                    #region POS CONFIGURATION
                    // Same single-row, newer-wins pattern as print configuration, but keyed on
                    // LastUpdateDate.
                    if (billingData.PosConfiguration is not null)
                    {
                        // The first row found is compared with the input.
                        var posConfig = connection.QueryFirstOrDefault<PosConfiguration>("SELECT * FROM PosConfiguration", null, transaction);
                        if (posConfig == null)
                        {
                            // The first insert brings in Id, DeviceId and OrganizationId from the
                            // incoming object.
                            connection.Execute(@"INSERT INTO PosConfiguration 
(DefaultCategoryDeviceId,DefaultCategoryId,DefaultCustomerDeviceId,DefaultCustomerId,DeviceId,Id,LastUpdateDate,OrganizationId)
VALUES
(@DefaultCategoryDeviceId,@DefaultCategoryId,@DefaultCustomerDeviceId,@DefaultCustomerId,@DeviceId,@Id,@LastUpdateDate,@OrganizationId);", billingData.PosConfiguration, transaction);
                        }
                        else if (posConfig.LastUpdateDate < billingData.PosConfiguration.LastUpdateDate)
                        {
                            // No WHERE clause, so every row is set. Only the default category and
                            // customer references and the timestamp change.
                            connection.Execute(@"UPDATE PosConfiguration SET 
DefaultCategoryDeviceId=@DefaultCategoryDeviceId,DefaultCategoryId=@DefaultCategoryId,
DefaultCustomerDeviceId=@DefaultCustomerDeviceId,DefaultCustomerId=@DefaultCustomerId, 
LastUpdateDate=@LastUpdateDate;", billingData.PosConfiguration, transaction);
                        }
                    }
                    #endregion
                    //set org last update date
                    if (setLastUpdateDate)
                    {
                        // Local time from DateTime.Now is stored in the cache first, and that same
                        // value is then written. This keeps the cache and the Organization row
                        // identical, rather than taking two separate clock readings.
                        cacheService.Organization.LastUpdateBillingDate = DateTime.Now;
                        // The update has no WHERE clause, so every Organization row gets the
                        // timestamp.
                        connection.Execute("UPDATE Organization SET LastUpdateBillingDate=@now;", new { now = cacheService.Organization.LastUpdateBillingDate }, transaction);
                    }
                    // Reached only when every section above ran without throwing, so all sections
                    // are committed together or not at all.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so an await on the returned task
                    // completes normally after a failed merge.
                    log.LogException(ex);
                    // Undoes every insert and update made in this run. Objects already changed in
                    // memory, such as adjusted billing numbers or the cache fields, are not
                    // reverted.
                    transaction.Rollback();
                }
            });
        }
        #region FISCAL COMUNICATION
        /// <summary>
        /// Upserts the single fiscal communication row inside the caller's transaction, so its
        /// changes commit or roll back together with the rest of the billing merge. Unlike print
        /// and POS settings, there is no timestamp comparison, so an incoming object always
        /// overwrites.
        /// </summary>
        private void UpdateFiscalComunication(FiscalComunication fiscal, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction)
        {
            // Only whether a row exists matters here. The fetched values are not compared with the
            // incoming ones.
            var dbFiscal = connection.QueryFirstOrDefault<FiscalComunication>("SELECT * FROM FiscalComunication;", null, transaction);
            if (dbFiscal is not null)
            {
                // The embedded \r\n sequences are only whitespace in the SQL. With no WHERE clause
                // every row is updated, and Id and OrganizationId keep their stored values.
                connection.Execute("UPDATE FiscalComunication SET " +
"ComunicateBillingDocuments=@ComunicateBillingDocuments,ComunicateTransportDocuments=@ComunicateTransportDocuments,\r\n" +
"ComunicateBillingNumbers=@ComunicateBillingNumbers,ComunicateETaxFreeDocuments=@ComunicateETaxFreeDocuments,\r\n" +
"ComunicateBillingDocumentsFrom=@ComunicateBillingDocumentsFrom,\r\n" +
"UserID=@UserID,UserPass=@UserPass;", fiscal, transaction);
            }
            else
            {
                // Used only when the table is empty. It inserts the incoming Id and OrganizationId
                // so that later runs take the UPDATE branch.
                connection.Execute("INSERT INTO FiscalComunication \r\n" +
"(ComunicateBillingDocuments,ComunicateTransportDocuments,ComunicateBillingNumbers,ComunicateETaxFreeDocuments,ComunicateBillingDocumentsFrom,\r\n" +
"Id,OrganizationId,UserID,UserPass) \r\n" +
"VALUES\r\n" +
"(@ComunicateBillingDocuments,@ComunicateTransportDocuments,@ComunicateBillingNumbers,@ComunicateETaxFreeDocuments,@ComunicateBillingDocumentsFrom,\r\n" +
"@Id,@OrganizationId,@UserID,@UserPass);", fiscal, transaction);
            }
        }
        #endregion
    }
}
