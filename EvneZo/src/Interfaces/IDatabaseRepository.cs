using EvneZo.AT.Client;
using EvneZo.AT.Client.TransportWS;
using EvneZo.Models;
using EvneZo.Reports.Entities;
// Data rows are the app's models; the report rows of the same names stay in EvneZo.Reports.Entities.
using ETaxFree = EvneZo.Models.ETaxFree;
using GiftCard = EvneZo.Models.GiftCard;
using LoyaltyCustomer = EvneZo.Models.LoyaltyCustomer;
using LoyaltyMovement = EvneZo.Models.LoyaltyMovement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Interfaces
{
    /// <summary>
    /// Contract for all local data access. Most records are keyed by a pair, an id plus a device
    /// id. Callers must pass both halves of a key together, because the id alone is not the full
    /// key in these signatures.
    /// </summary>
    public interface IDatabaseRepository
    {
        /// <summary>
        /// Read-only flag. InitDatabaseTrainingModeAsync is the member of this contract tied to
        /// training by name. Callers should read this flag rather than cache it.
        /// </summary>
        bool IntrainingMode { get; }

        /// <summary>
        /// Paired with DatabaseVersion. Call it after any schema step that DatabaseVersion is
        /// expected to report.
        /// </summary>
        void UpdateDatabaseVersion();

        int DatabaseVersion();

        /// <summary>
        /// Takes a whole header rather than an id pair, so the match may depend on more than the
        /// key.
        /// </summary>
        bool DocumentExists(DocumentHeader document);

        /// <summary>
        /// Regista um documento na base de dados.
        /// </summary>
        /// <param name="document">Documento fiscal.</param>
        /// <returns>O documento com as propriedades da base de dados definidas.</returns>
        Task<string> AddBillingDocumentAsync(DocumentHeader document, string sellerId = null);

        /// <summary>
        /// Returns a DocumentHeader instead of void. Callers should use the returned instance, not
        /// assume the argument was updated in place.
        /// </summary>
        DocumentHeader UpdateDocumentQrCode(DocumentHeader document);

        void InsertAtmPayment(AtmReferencesPayment atmPayment);

        void DeleteAtmPayment(AtmReferencesPayment atmPayment);

        /// <summary>
        /// Keyed by the document's id pair, not by an id of the payment itself.
        /// </summary>
        AtmReferencesPayment GetAtmPayment(int docId, int docDeviceId);

        /// <summary>
        /// Keyed by billing number id. Sibling GetNextDocumentNumberByBillingNumbers returns the
        /// same kind of value for every billing number at once.
        /// </summary>
        int GetNextDocumentNumber(int billingnumberId);

        /// <summary>
        /// Dictionary keyed by billing number id with the next document number as value. Prefer it
        /// to repeated GetNextDocumentNumber calls when many series are needed.
        /// </summary>
        Dictionary<int, int> GetNextDocumentNumberByBillingNumbers();

        /// <summary>
        /// Add a new customer.
        /// </summary>
        /// <param name="countryId">CountryId</param>
        /// <param name="customer">Customer to add.</param>
        /// <returns>The customer added, or null if don't have permission.</returns>
        Task<Customer> CreateNewCustomer(int countryId, Customer customer);

        /// <summary>
        /// Add a new customer with new billing address
        /// </summary>
        /// <param name="newCustomer">Customer to add.</param>
        /// <returns>Flag indicating success of adding new customer.</returns>
        Task<bool> AddCustomerWithBillingAddressAsync(Customer newCustomer);

        /// <summary>
        /// Async with no result. Await it before reading cached data again.
        /// </summary>
        Task ResetCacheAsync();

        OpenTable GetOpenTable(Table table);

        /// <summary>
        /// Takes the lines separately from the open table, so the caller chooses which lines are
        /// logged.
        /// </summary>
        void UpdateOpenTablePrintLog(OpenTable openTable, IEnumerable<DocumentLine> lines);

        /// <summary>
        /// Both cache overloads are scoped by userId. Documents cached under one user are not
        /// returned by GetCachedDocuments for another.
        /// </summary>
        void AddCacheDocuments(IEnumerable<DocumentHeader> documents, string userId);

        void AddCacheDocument(DocumentHeader document, string userId);

        /// <summary>
        /// Cached entries are addressed by a Guid, not by the id and device id pair used for stored
        /// documents.
        /// </summary>
        void DeleteCacheDocument(Guid cacheId, string userId);

        IEnumerable<DocumentHeader> GetCachedDocuments(string userId);

        /// <summary>
        /// Same user scope as the overload above, further narrowed to one DocumentType.
        /// </summary>
        IEnumerable<DocumentHeader> GetCachedDocuments(string userId, DocumentType documentType);

        IEnumerable<Seller> GetSellers();

        IEnumerable<Seller> GetSellersActive();

        void UpdateSeller(Seller seller);

        /// <summary>
        /// Returns a string where a header might be expected. Callers must read its meaning from
        /// the implementation.
        /// </summary>
        Task<string> AddPendingDocumentAsync(DocumentHeader doc);

        /// <summary>
        /// Counterpart of AddPendingDocumentAsync. CancelPendingDocumentAsync is the other way to
        /// end a pending document.
        /// </summary>
        void ClosePendingDocument(DocumentHeader document);

        void ChangeDocumentAddress(int docId, int docDeviceId, string address);

        /// <summary>
        /// Generic read with a caller-supplied fallback. The type argument must match the type the
        /// key was stored with.
        /// </summary>
        T GetPreferences<T>(string key, T defaultValue);

        void UpdatePreferences(string key, object value);

        /// <summary>
        /// JSON variant of GetPreferences. Values written with UpdateJsonPreferences should be read
        /// back through this method, not through GetPreferences.
        /// </summary>
        T GetJsonPreferences<T>(string key, T defaultValue);

        void UpdateJsonPreferences(string key, object value);

        /// <summary>
        /// Removes the key. Both preference readers then fall back to their defaultValue.
        /// </summary>
        void DeletePreferences(string key);

        /// <summary>
        /// Fills the associated documents on the header passed in; nothing is returned.
        /// </summary>
        void FillDocumentAssociatedDocuments(DocumentHeader document);

        Task<bool> UpdateStocksFromCountingAsync(StockFileCounting stockFile);

        Task<bool> UpdateProductStocksAsync(SupplierDocument doc, IEnumerable<SupplierDocLine> lines);

        Task<bool> UpdateStockMovement(ProductStockMovement movement);

        void DeleteStockMovement(ProductStockMovement movement);

        /// <summary>
        /// Takes the movement key, a parent code and a quantity, so a reset is not limited to zero.
        /// </summary>
        Task<bool> ResetStockMovement(int id, int deviceId, string parentCode, decimal quantity);

        ATCredentials GetATCredentials();

        void UpdateATCredentials(ATCredentials credentials);

        /// <summary>
        /// Add a new working cask desk
        /// </summary>
        /// <param name="openBalance">Open balance in cash money.</param>
        /// <returns>The new working cash desk created.</returns>
        Task<WorkingCashDesk> WorkingCaskDeskAddAsync(decimal openBalance);

        /// <summary>
        /// Add a new cash movement to a cask desk in SINGA.
        /// </summary>
        /// <param name="movement">Movement to add.</param>
        /// <returns></returns>
        bool WorkingCaskDeskMovementAdd(Models.WorkingCashDeskMovements movement);

        bool WorkingCaskDeskMovementUpdate(Models.WorkingCashDeskMovements movement);

        bool WorkingCaskDeskMovementDelete(Models.WorkingCashDeskMovements movement);

        /// <summary>
        /// An empty path is the default value. The returned string should be read as the outcome of
        /// the backup.
        /// </summary>
        string BackupDatabase(string path = "");
        long GetDbSize();
        void DeleteOlderBackups(string backupFolder);
        long GetTotalFreeSpace(string driveName);
        long GetFileSize(string fileName);
        /// <summary>
        /// Takes the free space and the database size in bytes, so both values must come from the
        /// same unit as GetTotalFreeSpace and GetDbSize.
        /// </summary>
        bool IsSpaceAvailableEnoughForBackup(long free_space, long db_size);
        /// <summary>
        /// Narrows a long byte count to an int, so the result is a whole number of units.
        /// </summary>
        int ConvertByteToGigabyte(long bytes);
        int ConvertByteToMegabyte(long bytes);

        Task<bool> CancelPendingDocumentAsync(DocumentHeader doc);

        /// <summary>
        /// Moves a document to another table. Both the document and the table are given as id and
        /// device id pairs.
        /// </summary>
        Task ChangeDocumentTableAsync(int documentId, int documentDeviceId, int tableId, int tableDeviceId);

        #region License

        IEnumerable<LicenseModule> GetLicenseModules();

        LicenseStatus CheckLicenseModule(LicenceModuleType moduleType);

        LicenseStatus CheckLicense();

        /// <summary>
        /// Overload that checks explicit objects instead of the stored organization, license and
        /// local settings.
        /// </summary>
        LicenseStatus CheckLicense(Organization organization, License license, LocalSettings localSettings);

        /// <summary>
        /// Compares content against a hash. The hashing scheme belongs to the implementation.
        /// </summary>
        bool CheckHash(string originalContent, string hash);

        #endregion License

        #region FiscalDocuments
        /// <summary>
        /// Check if can add a document when add.
        /// </summary>
        /// <param name="numMaxDoc">num of max documents permission.</param>
        /// <returns></returns>
        Task<string> CheckBillingRequirementsAsync(int numMaxDoc);

        Task<bool> CheckLastBillingDocumentAsync();

        Task<bool> CheckTableHaveDocumentsAsync(int id, int deviceId);

        Task<bool> CheckRoomTablesHaveDocumentsAsync(int id, int deviceId);

        bool CheckUserOrganization();

        /// <summary>
        /// Closes the GESSG caisk desk.
        /// </summary>
        /// <param name="workingCashDesk">Caisk desk to close.</param>
        /// <returns>true if closes with success.</returns>
        Task<bool> CloseWorkingCaskDeskAsync(WorkingCashDesk workingCashDesk);

        /// <summary>
        /// Convert organization app code to GUID
        /// </summary>
        /// <param name="appCode">App code in the organization.</param>
        /// <returns>a GUID</returns>
        Guid ConvertAppCodeToGuid(string appCode);

        /// <summary>
        /// Return the Invoice of the convened that is still not checked and not billed
        /// </summary>
        /// <param name="covenantId">Covenant Id.</param>
        /// <param name="covenantDeviceId">Covenant device Id.</param>
        /// <returns></returns>
        IEnumerable<DocumentHeader> GetCovenantInvoices(int covenantId, int covenantDeviceId);

        /// <summary>
        /// Return the covenant products list
        /// </summary>
        /// <param name="covenantId">Covenant Id.</param>
        /// <param name="covenantDeviceId">Covenant device Id.</param>
        /// <returns></returns>
        Task<IEnumerable<Product>> CovenantGetProductsListAsync(int covenantId, int covenantDeviceId);

        /// <summary>
        /// Delete a room
        /// </summary>
        /// <param name="room">Room to delete</param>
        /// <returns></returns>
        Task<bool> DeleteRoomAsync(Room room);

        /// <summary>
        /// Delete a table
        /// </summary>
        /// <param name="table">Table to delete</param>
        /// <returns></returns>
        Task<bool> DeleteTableAsync(Table table);

        /// <summary>
        /// length sets the size of the code returned.
        /// </summary>
        string GetUniqueCode(int length);

        Task<Address> AddressGetAsync(int addressId, int deviceId);

        /// <summary>
        /// Get list of BillingDocumentAnnulment
        /// </summary>
        /// <returns>list of BillingDocumentAnnulment</returns>
        IEnumerable<BillingDocumentAnnulment> BillingDocumentAnnulmentsGet();

        /// <summary>
        /// Get list of BillingDocumentAnnulment from select (for combobox data)
        /// </summary>
        /// <returns>list of string</returns>
        IEnumerable<string> BillingDocumentAnnulmentsOptionsGet();

        Task<IEnumerable<Reports.Entities.Allergenic>> GetBillingDocumentAllergenicsAsync(int documentId, int deviceId);

        Task<DocumentHeader> GetBillingDocumentAsync(int documentId, int deviceId);

        /// <summary>
        /// Get the units measures of a document.
        /// </summary>
        /// <param name="documentId">Document Id.</param>
        /// <param name="deviceId">Document device Id.</param>
        /// <returns>enumerator of BillingMeasureUnits.</returns>
                IEnumerable<ProductMeasureUnit> GetBillingDocumentMeasureUnit(int documentId, int deviceId);

        void SetDocumentPaid(int docId, int docDeviceId);

        /// <summary>
        /// Solves the fiscal documents payments issues.
        /// </summary>
        /// <param name="max">Maximun amount to correct.</param>
        /// <returns>Number of changes</returns>
        int ResolveDocumentsPaided(decimal max);

        Task<IEnumerable<SupplierDocument>> GetSupplierDocumentsToPayAsync(int supplierId, int supplierDeviceId);

        Task<IEnumerable<DocumentHeader>> GetBillingDocumentsToPayAsync(int customerId, int customerDeviceId, bool isTaxIncluded);

        /// <summary>
        /// Paged with skip and take. start and end are nullable, so either bound may be left open.
        /// </summary>
        IEnumerable<DocumentHeader> GetBillingDocumentsToPayRange(int skip, int take, string filter, int customerId, int customerDeviceId, DateTime? start, DateTime? end, string sortColumn, SortDirection sortDirection);

        /// <summary>
        /// Count companion of GetBillingDocumentsToPayRange. It takes no dates, so with a date
        /// range set the count can differ from the rows the range method returns.
        /// </summary>
        int GetBillingDocumentsToPayCount(string filter, int customerId, int customerDeviceId);

        void SetBillingDocumentPayed(int docId, int deviceId);

        IList<DocumentHeader> GetBillingDocumentsByCustomerRange(int skip, int take, string number, int docType, int docStatus, int customerId, int customerDeviceId, string sortColumn, SortDirection sortDirection);

        int GetBillingDocumentsByCustomerCount(string number, int docType, int docStatus, int customerId, int customerDeviceId);

        IList<SupplierDocument> GetBillingDocumentsBySupplierRange(int skip, int take, string number, int docStatus, int supplierId, int supplierDeviceId, string sortColumn, SortDirection sortDirection);

        /// <summary>
        /// Supplier count companion, but its key parameters are named customerId and
        /// customerDeviceId. Pass the supplier's id pair in that order, as in
        /// GetBillingDocumentsBySupplierRange.
        /// </summary>
        int GetBillingDocumentsBySupplierCount(string number, int docStatus, int customerId, int customerDeviceId);


        IEnumerable<DocumentHeader> GetTransportsToBill(int customerId, int customerDeviceId, DateTime start, DateTime end);
        IList<DocumentLine> GetTransportLinesToBill(int docId, int docDeviceId);
        /// <summary>
        /// allLines is passed through to the query. The count companion takes no allLines, so
        /// paging totals do not depend on it.
        /// </summary>
        IEnumerable<TransportToBill> GetTransportsToBillRange(int skip, int take, int customerId, int customerDeviceId, DateTime start, DateTime end, bool allLines);
        int GetTransportsToBillCount(int customerId, int customerDeviceId, DateTime start, DateTime end);

        IEnumerable<DocumentLine> GetTransportDocumentLines(int customerId, int customerDeviceId, DateTime start, DateTime end, bool allLines);

        string GetBillingDocumentAsCsv(int documentId, int deviceId);
        IEnumerable<DocumentHeader> GetBillingDocumentsCorrective(string filter);
        /// <summary>
        /// filterTax is a nullable bool defaulting to null. Callers should treat null as distinct
        /// from true and false.
        /// </summary>
        int GetBillingDocumentsToCorrectCount(string filter, DateTime start, DateTime end, bool? filterTax = null);

        IList<DocumentHeader> GetBillingDocumentsToCorrectRange(int skip, int take, string filter, DateTime start, DateTime end, bool?
          filterTax = null);

        /// <summary>
        /// Returns PaggedData, which holds the page. loadLines adds document lines to each header,
        /// so the result grows with the number of lines.
        /// </summary>
        PaggedData<DocumentHeader> GetBillingDocumentsRange(int skip, int take, string filterNumber, string filterBillingNumber, string filterProducts, int customerId, int customerDeviceId, int documentType, int documentStatus, bool loadLines, string sortColumn, SortDirection sortDirection);

        Task<IEnumerable<BillingDocumentLastModifiedDate>> GetBillingDocumentLastModifiedDate();

        Task<IEnumerable<BillingDocumentLastModifiedDate>> GetBillingWorkingDocumentLastModifiedDate();

        Task<IEnumerable<DocumentLine>> GetBillingDocumentPartialPayments(int documentId, int deviceId);

        /// <summary>
        /// Amount still unpaid on one billing document, as a decimal.
        /// </summary>
        Task<decimal> GetBillingDocumentMissingPayment(int documentId, int deviceId);

        #endregion FiscalDocuments

        #region Payment

        void UpdateBank(Bank bank);

        /// <summary>
        /// onlyActive chooses between active banks and all banks.
        /// </summary>
        IEnumerable<Bank> GetBanks(bool onlyActive);

        void UpdatePaymentType(PaymentType paymentType);

        IEnumerable<PaymentType> GetPaymentType(bool onlyActive);

        void UpdateCurrentAccountPayment(CurrentAccountPayment currentAccountPayment);

        void DeleteCurrentAccountPayment(CurrentAccountPayment payment);

        IEnumerable<CurrentAccountPayment> GetCurrentAccountPayments(int supplierId, int supplierDeviceId);

        /// <summary>
        /// sortDirection NONE or an empty sortColumn keeps the default order.
        /// </summary>
        Task<PaggedData<CurrentAccountPayment>> FetchCurrentAccountPayment(int skip, int take, FilterDataGridCurrentAccountPayment filter, SortDirection sortDirection, string sortColumn);
        #endregion

        #region  Internal Documents and Orders

        /// <summary>
        /// Same paging and sort arguments as FetchCurrentAccountPayment.
        /// </summary>
        Task<PaggedData<InternalDocumentHeader>> FetchInternalDocument(int skip, int take, FilterDataGridInternalDocument filter, SortDirection sortDirection, string sortColumn);

        Task<InternalDocumentHeader> GetInternalDocumentHeader(int id, int deviceId);

        Task<string> UpdateInternalDocumentAsync(InternalDocumentHeader document);

        /// <summary>
        /// Takes lines and payments as two separate sequences in one call.
        /// </summary>
        Task UpdateInternalDocumentPayAsync(IEnumerable<InternalDocumentLine> lines, IEnumerable<CurrentAccountPayment> payments);

        Task MoveStockInternalDocument(int id, int deviceId);

        Task<IEnumerable<InternalDocumentHeader>> GetInternalDocuments(int customerId, int customerDeviceId);

        /// <summary>
        /// Get the document data in format for report.
        /// </summary>
        /// <param name="documentHeader">Document header</param>
        /// <returns>ReportBillingDocument</returns>
        Reports.Entities.ReportBillingDocumentHeader GetInternalDocumentReportData(InternalDocumentHeader documentHeader);

        Task<IEnumerable<InternalDocumentLine>> GetInternalDocLinesAsync(int id, int deviceId);

        /// <summary>
        /// Get only the available lines of internal document to credit
        /// </summary>
        /// <param name="id"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Task<IEnumerable<InternalDocumentLine>> GetInternalDocLinesForCreditAsync(int id, int deviceId, DateTime supplierDocumentDate);

        /// <summary>
        /// Get supplier document missing payment
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Task<decimal> GetSupplierDocumentMissingPayment(int documentId, int deviceId);

        /// <summary>
        /// Overload filtered by InternalDocumentType. The overload below takes no filter.
        /// </summary>
        Task<IEnumerable<InternalBillingNumber>> GetInternalBillingNumbersAsync(InternalDocumentType documentType);

        Task<IEnumerable<InternalBillingNumber>> GetInternalBillingNumbersAsync();

        InternalBillingNumber GetInternalBillingNumber(int id);

        Task UpdateInternalBillingNumber(IEnumerable<InternalBillingNumber> billingNumbers);

        /// <summary>
        /// Update the total no vat in every invoice receipt without it
        /// This is Hotfix to V24.4.0.0.0
        /// </summary>
        /// <returns></returns>
        Task UpdateInvoicesReceiptTotalNoVat();
        #endregion

        #region Documents
        /// <summary>
        /// Get settlements the Billing document
        /// </summary>
        /// <param name="documentId">Document Id</param>
        /// <param name="deviceId">Device Id</param>
        /// <returns>List of <see cref="BillingDocumentSettlement"/></returns>
        Task<IEnumerable<BillingDocumentSettlement>> GetBillingDocumentSettlementsAsync(int documentId, int deviceId);

        /// <summary>
        /// Get the list of documents Fiscal according filter <byDate;
        /// </summary>
        /// <param name="start">start date.</param>
        /// <param name="end">end date.</param>
        /// <param name="deviceId">deviceId if null get all documents</param>
        /// <param name="customer">fiscal IdGreaterThanOrEqual if null get all the clients</param>
        /// <param name="supplier">aditional filter only to skip type self billing (clients self billing indicator)</param>
        /// <returns>list of billingdocuments.</returns>
        Task<IEnumerable<DocumentHeader>> GetBillingDocumentsByDateAsync(DateTime start, DateTime end, int? deviceId, bool selfbilling, Customer customer, Supplier supplier);

        /// <summary>
        /// Get the list of fiscal documents to payment between dates limits
        /// </summary>
        /// <param name="start">Start date</param>
        /// <param name="end">End date</param>
        /// <returns>list of billingdocuments.</returns>
        Task<IEnumerable<DocumentHeader>> GetBillingDocumentsToPayByDateAsync(DateTime start, DateTime end);

        /// <summary>
        /// Get the summary of fiscal documents <byDate;
        /// </summary>
        /// <param name="startDate">start date.</param>
        /// <param name="endDate">end date if null get all the clients</param>
        /// <returns>list of billingdocuments.</returns>
        Task<IEnumerable<ReportSAFT>> GetBillingDocumentsResumeAsync(int organizationId, DateTime startDate, DateTime endDate, Customer customer, Supplier supplier);

        /// <summary>
        /// Return the associated and the associated by documents for the specified document.
        /// </summary>
        /// <param name="documentId">Document Id.</param>
        /// <param name="deviceId">Document device Id.</param>
        /// <returns>List of documents.</returns>
        IEnumerable<DocumentHeader> GetDocumentAssociatedDocuments(int documentId, int deviceId);

        /// <summary>
        /// Check if a document is billed.
        /// </summary>
        /// <param name="documentId">Document Id.</param>
        /// <param name="deviceId">Document device Id.</param>
        /// <returns>True if is billed, False otherwise.</returns>
        bool IsDocumentBilled(int documentId, int deviceId);

        /// <summary>
        /// Get the documents associated in the document lines.
        /// </summary>
        /// <param name="documentId">Document Id.</param>
        /// <param name="deviceId">Document device Id.</param>
        /// <returns>Enumeration of Associated documents.</returns>
        IEnumerable<AssociatedDocuments> GetBillingDocumentLinesAssociatedDocName(int documentId, int deviceId);

        Task<IList<DocumentLine>> GetBillingDocumentLinesAsync(int documentId, int deviceId);

        /// <summary>
        /// Get the billing document lines and the corresponding products (fields included in Document.Includes)
        /// </summary>
        /// <param name="documentId">Document Id</param>
        /// <param name="deviceId">Document Device Id</param>
        /// <returns>List with document lines</returns>
        Task<IList<DocumentLine>> GetBillingDocumentLinesAndProductsAsync(int documentId, int deviceId);

        /// <summary>
        /// Gets the billing document lines ready to correct.
        /// </summary>
        /// <param name="documentId">Document Id.</param>
        /// <param name="deviceId">Document device Id.</param>
        /// <returns>List of document lines.</returns>
        Task<IList<DocumentLine>> GetBillingDocumentToCorrectLinesAsync(int documentId, int deviceId);

        /// <summary>
        /// Gets the count of filtered billing documents lines to correct.
        /// </summary>
        /// <param name="filter">Data filter.</param>
        /// <returns></returns>
        Task<int> GetBillingDocumentLinesToCorrectFilteredCountAsync(string filter);

        /// <summary>
        /// Gets the range of filtered billing documents lines to correct.
        /// </summary>
        /// <param name="skip">Records to skip.</param>
        /// <param name="take">Records limit.</param>
        /// <param name="filter">Data filter.</param>
        /// <returns></returns>
        Task<IList<DocumentHeader>> GetBillingDocumentLinesToCorrectFilteredRangeAsync(int skip, int take, string filter);
        #endregion

        #region BillingDocuments
        (IEnumerable<DocumentHeader> referencedDocs, IEnumerable<DocumentHeader> assocDocs) GetBillingAssociatedDocuments(int docId, int docDeviceId);

        IEnumerable<DocumentReferences> GetSupplierDocumentAssociatedDocuments(int docId, int docDeviceId);

        IEnumerable<DocumentReferences> GetInternalAssociatedDocuments(int docId, int docDeviceId);

        IEnumerable<ProductDocument> GetSellingDocumentsByProduct(string code);

        IEnumerable<Product> GetSellingDocumentProducts(int docId, int deviceId);

        IEnumerable<Product> GetSupplierDocumentProducts(int docId, int deviceId);

        IEnumerable<ProductDocument> GetPurchasesDocumentsByProduct(string code);

        #endregion BillingDocuments

        #region BillingNumbers

        /// <summary>
        /// Get the billing address (BillingZipCode, BillingBuildingNumber and BllingFloorNumber).
        /// </summary>
        /// <param name="zipCodeId">Zip code Id.</param>
        /// <param name="buildingNumber">Building number.</param>
        /// <param name="floorNumber">Floor number.</param>
        /// <returns>Billing address.</returns>
        Task<string> GetBillingFullAddressAsync(int zipCodeId, string buildingNumber, string floorNumber);

        /// <summary>
        /// Gets a billing number by Id.
        /// </summary>
        /// <param name="billingNumberId">Billing number Id.</param>
        /// <returns></returns>
        BillingNumber GetBillingNumber(int billingNumberId);

        /// <summary>
        /// Get a billing number by code.
        /// </summary>
        /// <param name="code">Billing number code.</param>
        /// <param name="docTypeId">Document type Id.</param>
        /// <returns></returns>
        BillingNumber GetBillingNumber(string code, int docTypeId);

        /// <summary>
        /// Gets all the billing number.
        /// </summary>
        /// <returns></returns>
        BillingNumber[] GetBillingNumbers();

        Task<DocumentHeader> GetLastDocumentByBillingNumberAsync(int billingNumberId);

        /// <summary>
        /// Get the active billings numbers for the specified date and document type.
        /// </summary>
        /// <param name="date">Date.</param>
        /// <param name="type">Document type Id.</param>
        /// <param name="pos">Allow Pos.</param>
        /// <returns>Enumerable billing numbers.</returns>
        IEnumerable<BillingNumber> GetBillingNumbersActive(DateTime? date = null, DocumentType? type = null, bool pos = false);

        /// <summary>
        /// Get the active billings numbers for the specified date and document type in recover of documents.
        /// </summary>
        /// <param name="date">Date.</param>
        /// <param name="type">Document type Id.</param>
        /// <param name="manualDocuments">Consider that the numbers are for manual documents.</param>
        /// <param name="duplicatedDocuments">Consider that the numbers are for duplicated documents.</param>
        /// <returns>Enumerable billing numbers.</returns>
        IEnumerable<BillingNumber> GetBillingNumbersRecoverActive(DateTime? date = null, DocumentType? type = null, bool manualDocuments = false, bool duplicatedDocuments = false);

        /// <summary>
        /// Gets a billing number count.
        /// </summary>
        /// <param name="filter">Data filter.</param>
        /// <returns></returns>
        Task<int> GetBillingNumbersCountAsync(string filter);

        /// <summary>
        /// get billing settlmentes
        /// </summary>
        /// <returns>Enumerable settlements</returns>
        IEnumerable<BillingSettlement> GetBillingSettlements();

        Task UpdateBillingSettlements(IEnumerable<BillingSettlement> billingSettlements);

        Task DeleteBillingSettlements(IEnumerable<BillingSettlement> billingSettlements);
         #endregion

        #region BillingTransport
        Task<TransportDocument> GetBillingTransportAsync(int documentId, int documentDeviceId);

        IEnumerable<TransportVehicle> GetTransportVehicles();

        TransportVehicle GetTransportVehicle(int id, int deviceId);

        void UpdateTransportVehicle(TransportVehicle transportVehicle);

        void DeleteTransportVehicle(TransportVehicle transportVehicle);

        IEnumerable<TransportAddressConfig> GetTransportAddresses();

        TransportAddressConfig GetTransportAddress(int id, int deviceId);

        TransportAddressConfig GetTransportAddressFavorite();

        void UpdateTransportAddressConfig(TransportAddressConfig addressConfig);

        void DeleteTransportAddressConfig(TransportAddressConfig addressConfig);

        void UpdateDocumentDescription(DocumentHeader header);

        void UpdateDocumentLineDescription(DocumentLine line);

        void UpdateBillingTransport(TransportDocument transport);

        /// <summary>
        /// Async string result, read from the last stored transport.
        /// </summary>
        Task<string> GetLastBillingTransportVehicleIDAsync();

        Task<IList<BillingNumber>> GetBillingNumbersRangeAsync(int skip, int take, string filter);

        FTP GetFTP();

        void UpdateFTP(FTP ftp);

        #endregion

        #region Charts
        IEnumerable<ChartDataBilling> GetChartSellingResumeData(DateTime start, DateTime end, string userId, int? deviceId);

        /// <summary>
        /// start and end are ints here, unlike the DateTime range of GetChartSellingResumeData.
        /// </summary>
        IEnumerable<ChartDataBillingMonth> GetChartSellingMonthResumeData(int start, int end, string userId, int? deviceId);

        IEnumerable<ChartDataBillingQuarter> GetChartSellingQuarterResumeData(int start, int end, string userId, int? deviceId);

        IEnumerable<ChartDataBillingSemester> GetChartSellingSemesterResumeData(int start, int end, string userId, int? deviceId);

        IEnumerable<ChartDataTaxesTotals> GetChartTaxesResumeData(DateTime start, DateTime end, string userId, int? deviceId);

        /// <summary>
        /// No date range, unlike the other chart methods. It is scoped only by user and device.
        /// </summary>
        IEnumerable<ChartDataCashDeskTotals> GetChartCashDeskResumeData(string userId, int? deviceId);

        /// <summary>
        /// max caps how many entries are returned. The other Top methods follow the same rule.
        /// </summary>
        IEnumerable<ChartDataTopCategories> GetChartTopCategoriesResumeData(int max, string userId, int? deviceId);

        IEnumerable<ChartDataTopClients> GetChartTopClientsResumeData(int max, string userId, int? deviceId);

        IEnumerable<ChartDataTopProducts> GetChartTopProductsResumeData(int max, string userId, int? deviceId);

        #endregion

        #region Countries

        /// <summary>
        /// Get the countries from the database.
        /// </summary>
        /// <returns>List of countries.</returns>
        Task<IEnumerable<Country>> GetCountriesAsync();

        /// <summary>
        /// Gets a country by id.
        /// </summary>
        /// <param name="countryId">The country id.</param>
        /// <returns>The countr.</returns>
        Country GetCountry(int countryId);

        /// <summary>
        /// Gets the country by customer id.
        /// </summary>
        /// <param name="customerId">The customer id.</param>
        /// <param name="customerDeviceId">The customer device id.</param>
        /// <returns>The country for the requested customer.</returns>
        Task<string> GetCountryByCustomerAsync(int customerId, int customerDeviceId);

        #endregion

        #region Customers
        Organization GetCurrentOrganization();

        /// <summary>
        /// Get the Customer Billing Address
        /// </summary>
        /// <param name="customerId">Billing customer Id</param>
        /// <param name="deviceId">device Id</param>
        Address GetCustomerBillingAddress(int customerId, int deviceId);

        /// <summary>
        /// Get the billing settlements of the customer.
        /// </summary>
        /// <param name="customerId">Customer Id.</param>
        /// <param name="deviceId">Customer device Id.</param>
        /// <returns>Enumerable settlements</returns>
        IEnumerable<BillingSettlement> GetCustomerActiveBillingSettlements(int customerId, int deviceId);

        /// <summary>
        /// Get the shipping address if null get the customer contact.
        /// </summary>
        /// <param name="contactId">Contact Id.</param>
        /// <param name="contactDeviceId">Contact device Id.</param>
        /// <returns>Contact.</returns>
        Contact GetContact(int contactId, int contactDeviceId);

        /// <summary>
        /// Gets a customer contact
        /// </summary>
        /// <param name="customerId">Customer Id</param>
        /// <param name="deviceId">Device Id</param>
        /// <returns>Contact</returns>
        Contact GetCustomerContact(int customerId, int deviceId);

        /// <summary>
        /// The account and balance methods pair up: the balance method takes only a start date and
        /// gives the amount before the range listed by the account method.
        /// </summary>
        Task<IEnumerable<CustomerBalance>> GetCustomerCurrentAccountAsync(int customerId, int deviceId, DateTime start, DateTime end);
        Task<decimal> GetCustomerCurrentAccountBalanceAsync(int customerId, int deviceId, DateTime start);
        Task<IEnumerable<SupplierBalance>> GetSupplierCurrentAccountAsync(int supplierId, int deviceId, DateTime start, DateTime end);
        Task<decimal> GetSupplierCurrentAccountBalanceAsync(int supplierId, int deviceId, DateTime start);

        /// <summary>
        /// Gets a customer by the Id.
        /// </summary>
        /// <param name="customerId">Customer Id.</param>
        /// <param name="deviceId">Device Id.</param>
        /// <returns>The customer.</returns>
        Customer GetCustomerById(int customerId, int deviceId);

        Customer GetCustomerByTaxId(string taxID);

        /// <summary>
        /// Returns a sequence, so a number may match more than one customer.
        /// </summary>
        IEnumerable<Customer> GetCustomerByNumber(string number);

        IEnumerable<Customer> GetCustomersBySelfBillingIndicator();

        /// <summary>
        /// Overload limited to a date range. The overload above takes no range.
        /// </summary>
        IEnumerable<Customer> GetCustomersBySelfBillingIndicator(DateTime start, DateTime end);

        IEnumerable<Supplier> GetSuppliersBySelfBillingIndicator();
        Task<IEnumerable<CsvSupplierLine>> GetCsvSupplierLineAsync();

        /// <summary>
        /// Range function for customers grids
        /// </summary>
        /// <param name="filter">Data filter.</param>
        /// <param name="skip">Skip few elements.</param>
        /// <param name="take">Take the number of elements.</param>
        /// <param name="filterDataGrid">FilterDataGridCustomer</param>
        /// <returns>Data enumerator of customers.</returns>
        Task<IList<CustomerViewModel>> GetCustomersAllAsync(string filter, int skip, int take, FilterDataGridCustomer filterDataGrid, string sortColumn, SortDirection sortDirection);

        /// <summary>
        /// Get the count of all customers for the specified filter.
        /// </summary>
        /// <param name="filter">Data filter string.</param>
        /// <param name="filterDataGrid">FilterDataGridCustomer</param>
        /// <returns>The count.</returns>
        Task<int> GetCustomersAllCountAsync(string filter, FilterDataGridCustomer filterDataGrid);

        /// <summary>
        /// Get the default customer from the database.
        /// </summary>
        /// <returns>The customer.</returns>
        Customer GetDefaultCustomer();

        #endregion Customers

        #region Devices

        /// <summary>
        /// Gets the device id.
        /// </summary>
        /// <returns>Device id.</returns>
        int GetDeviceId();
        /// <summary>
        /// Gets the device name.
        /// </summary>
        /// <returns>Device name.</returns>
        string GetDeviceName();

        /// <summary>
        /// Get the Fiscal Comunications.
        /// </summary>
        /// <returns>FiscalComunications</returns>
        Task<FiscalComunication> GetFiscalComunicationAsync();

        void UpdateFiscalComunication(FiscalComunication fiscal);
        #endregion Device

        #region Address

        /// <summary>
        /// formatForPrinting switches the layout of the string. The overload below formats an
        /// Address that is already loaded.
        /// </summary>
        Task<string> AddressFullGetAsync(int addressId, int deviceId, bool formatForPrinting);

        string AddressFullGet(Address address, bool formatForPrinting);


        #endregion Address

        #region GiftCards
        Task<GiftCard> GiftCardsGetAsync(string code);

        /// <summary>
        /// Paged with skip and take. loadOnlyActive and loadOnlyUnused must match the arguments
        /// given to GiftCardsGetCountAsync.
        /// </summary>
        Task<GiftCard[]> GiftCardsGetRangeAsync(string code, bool loadOnlyActive, bool loadOnlyUnused, int skip, int take);

        Task<int> GiftCardsGetCountAsync(string code, bool loadOnlyActive, bool loadOnlyUnused);

        Task GiftCardUpdateAsync(GiftCard giftCard);

        /// <summary>
        /// Takes an array so several cards are inserted in one call.
        /// </summary>
        Task GiftCardsInsertAsync(GiftCard[] giftCards);

        Task GiftCardDeleteAsync(GiftCard giftCard);
        #endregion

        Task ChangePosPinAsync(string username, string password);

        Task<CustomerPayment> CustomerPaymentGetAsync(int id, int deviceId);

        IEnumerable<DocumentHeader> GetLastPendingDocumentDates();
        Task<bool> CustomerPaymentDeleteAsync(CustomerPayment customerPayment);

        Task<bool> CustomerPaymentSaveAsync(CustomerPayment customerPayment);

        Task<LabelReportSettings> LabelReportSettingsGetAsync(LabelReportSettingsType type);

        DateTime GetLastBillingIntegrationDate();

        /// <summary>
        /// Scoped to one billing number, unlike GetLastBillingIntegrationDate.
        /// </summary>
        DateTime GetLastDocumentDate(int billingNumberId);

        Task<DocumentHeader> GetLastDocumentAsync();

        Task<int> GetLastGeneratedCustomerNumberAsync();

        string GetNextSupplierNumber();

        IEnumerable<EletronicBillingBrokers> GetEletronicBillingBrokers();

        LastUpdateDates GetLastUpdateDate();

        #region Local
        LocalSettings LocalSettingsGet();

        LocalDevice LocalDeviceGet();

        void LicenseUpdate(License license);

        RollPrinter LocalRollPrinterGet(int id);

        IEnumerable<RollPrinter> LocalRollPrinterListGet();

        CustomerDisplay GetLocalCustomerDisplay(int id);

        IEnumerable<CustomerDisplay> GetLocalCustomerDisplayList();

        SecondScreenConfig GetSecondScreenConfig();

        /// <summary>
        /// Name ends in Async, but it returns License synchronously.
        /// </summary>
        License LicenseGetAsync();

        Scale GetLocalScale(int id);

        IEnumerable<Scale> GetLocalScalesList();

        CashDrawer GetLocalCashDrawer(int id);

        IEnumerable<CashDrawer> GetLocalCashDrawerList();

        IList<Device> GetDevices();

        IEnumerable<Device> GetDevicesLocal();

        Device GetDevice();

        /// <summary>
        /// Replaces or updates the set passed in. GetDevicesLocal and GetDevices are the readers.
        /// </summary>
        void UpdateDevices(IEnumerable<Device> devices);

        string[] GetOrganizationEACCodes();

        #endregion


        /// <summary>
        /// Gets the open orders
        /// </summary>
        /// <param name="filter">Search filter</param>
        /// <param name="skip">The numbers of elements to skip</param>
        /// <param name="take">The numbers of elements to take</param>
        /// <returns>A list of <see cref="DocumentHeader"/>.</returns>
        Task<IEnumerable<DocumentHeader>> GetOrdersAsync(string filter, int customerId, int customerDeviceId, bool activeOrders, int skip, int take);

        /// <summary>
        /// Gets the open orders count.
        /// </summary>
        /// <returns>The open orders count.</returns>
        Task<int> GetOrdersCountAsync(string filter, int customerId, int customerDeviceId, bool activeOrders);

        /// <summary>
        /// Gets an order lines.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <param name="orderDeviceId">The order device id.</param>
        /// <param name="skip">The numbers of elements to skip</param>
        /// <param name="take">The numbers of elements to take</param>
        /// <returns>List of lines <see cref="DocumentLine"/>.</returns>
        Task<IEnumerable<DocumentLine>> GetOrderLinesAsync(int orderId, int orderDeviceId, int skip, int take);

        /// <summary>
        /// Gets the opened order lines count.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <param name="orderDeviceId">The order device id.</param>
        /// <returns>The opened order lines count.</returns>
        Task<int> GetOrderLinesCountAsync(int orderId, int orderDeviceId);

        void UpdateOrganizationContact(Contact contact);

        /// <summary>
        /// Both keys are nullable. A null pair still returns a Contact task.
        /// </summary>
        Task<Contact> GetOrganizationContactAsync(int? contactId, int? deviceId);

        Task<int> GetNumberBillingDocumentPendingIntegration();

        IEnumerable<MeasureUnit> GetMeasureUnitsActive();

        IEnumerable<MeasureUnit> GetMeasureUnits();

        void UpdateMeasureUnits(IEnumerable<MeasureUnit> measureUnits);


        #region Mails


        Task<IEnumerable<StocksMovementsCategories>> GetStocksMovementsCategories();

        EmailConfig GetMailCredentials();

        /// <summary>
        /// Returns a new or updated EmailConfig. Use the returned value instead of assuming the
        /// argument was changed.
        /// </summary>
        EmailConfig DecryptEmailConfig(EmailConfig emailConfig);

        void UpdateMailCredentials(EmailConfig mailCredentials);

        IEnumerable<MailContacts> GetMailContacts();

        void UpdateEmailTemplates(IEnumerable<EmailTemplate> templates);

        EmailTemplate GetEmailTemplate(string code);

        void UpdateMailContacts(IEnumerable<MailContacts> mailContacts);

        /// <summary>
        /// Gets all templates.
        /// </summary>
        /// <returns>A list of Templates.</returns>
        IEnumerable<MailTemplate> GetMailTemplates();

        void UpdateMailTemplates(IEnumerable<MailTemplate> mailTemplates);
        #endregion
        void InsertEmailSent(EmailSent emailSent);



        #region PaymentMechanisms
        /// <summary>
        /// Gets the payment mechanism active for Sales.
        /// </summary>
        /// <returns>Enumerate PaymentMechanism.</returns>
        IEnumerable<PaymentMechanism> PaymentMechanismsGetActive();

        IEnumerable<PaymentMechanism> PaymentMechanismsGet();

        void PaymentMechanismsUpdate(IEnumerable<PaymentMechanism> paymentMechanisms);
        #endregion

        #region Pendings
        /// <summary>
        /// loadProducts defaults to false, so products are not attached unless asked for.
        /// </summary>
        IList<DocumentLine> GetPendingDocumentLines(int documentId, int deviceId, bool loadProducts = false);

        /// <summary>
        /// Gets the pending document lines for preparation areas.
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        IList<DocumentLine> GetPendingDocumentLinesForPreparationAreas(int documentId, int deviceId);

        /// <summary>
        /// Scoped by userId. GetPendingDocumentsOpenedAsync takes no user.
        /// </summary>
        int GetPendingDocumentsOpenedCount(string userId);

        Task<IEnumerable<DocumentHeader>> GetPendingDocumentsOpenedAsync();
        #endregion


        #region Pos Configuration


        /// <summary>
        /// Reads the Pos configuration
        /// </summary>
        /// <returns></returns>
        PosConfiguration GetPosConfiguration();
        #endregion

        #region Prices
        /// <summary>
        /// Get the week price discount for a product.
        /// </summary>
        /// <returns>List of PriceDiscount.</returns>
        IEnumerable<PriceDiscount> GetPriceDiscounts();

        /// <summary>
        /// Save the week price discount for a product.
        /// </summary>
        /// <param name="priceDiscounts">Price discount array list</param>
        void UpdatePriceDiscountsWeek(params PriceDiscount[] priceDiscounts);
        #endregion
        #region PrintConfiguration
        PrintConfiguration GetPrintConfigurations();
        #endregion
        #region ProductsColorSize

        /// <summary>
        /// Returns the products with color, size and barcodes associated
        /// </summary>
        /// <param name="categoryId">Category id to get products</param>
        /// <param name="categoryDeviceId">Category device id to get products</param>
        /// <returns></returns>
        Task<IList<StockFileCountingProducts>> ProductsColorSizeBarcodeGetAsync(int categoryId, int categoryDeviceId);

        IEnumerable<ProductColorSize> ProductsColorSizeGet(int productId, int productDeviceId);

        #endregion


        #region ProductObservations
        /// <summary>
        /// Gets the product observation groups
        /// </summary>
        /// <param name="onlyAtive">Filter only the active.</param>
        /// <returns>List of ProductObservationGroup.</returns>
        IEnumerable<ProductObservationGroup> GetProductObservationGroups(bool onlyAtive);

        /// <summary>
        /// Gets the product observation.
        /// </summary>
        /// <param name="onlyAtive">Filter only the active.</param>
        /// <returns>List of ProductObservation.</returns>
        IEnumerable<ProductObservation> GetProductObservation(bool onlyAtive);

        /// <summary>
        /// Save a product observation group.
        /// </summary>
        /// <param name="group">ProductObservationGroup to save.</param>
        void UpdateProductObservationGroup(ProductObservationGroup group);

        /// <summary>
        /// Save a product observation.
        /// </summary>
        /// <param name="observation">ProductObservation to save.</param>
        void UpdateProductObservation(ProductObservation observation);
        #endregion

        #region Products
        /// <summary>
        /// Toggles a single product flag by key without loading the product.
        /// </summary>
        void UpdateProductChangeStock(int id, int deviceId, bool changeStock);

        void UpdateProductActive(int id, int deviceId, bool isActive);

        /// <summary>
        /// Get the active product categories list.
        /// </summary>
        /// <returns>List of product categories.</returns>
        IList<ProductCategories> ProductCategoriesGetActive();

        /// <summary>
        /// Get the active product categories list for POS.
        /// </summary>
        /// <returns>List of product categories.</returns>
        IList<ProductCategories> ProductCategoriesGetActiveForPOS();

        /// <summary>
        /// Get the default product categories list.
        /// </summary>
        /// <returns>List of product categories.</returns>
        IEnumerable<ProductCategories> ProductCategoriesGet();

        /// <summary>
        /// Gets what's product (code) exist in database
        /// </summary>
        /// <param name="code">Array of codes.</param>
        /// <returns>Enumerable of strings (codes).</returns>
        Task<IEnumerable<Product>> ProductGetByCodeAsync(params string[] codes);

        ProductCategories ProductCategoryGet(int productCategoryId, int deviceId);

        IEnumerable<Product> ProductGetBySubCategory(int id, int deviceId);

        /// <summary>
        /// Get the products filtered.
        /// </summary>
        /// <param name="skip">The products skip.</param>
        /// <param name="take">The take product to show.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="categoryDeviceId">The category device id.</param>
        /// <param name="filterDataGrid">Filters from Datagrid</param>
        /// <returns>The list of products.</returns>
        Task<PaggedData<Product>> ProductsGetAsync(int skip, int take, string filter, int categoryId, int categoryDeviceId, FilterDataGridProduct filterDataGrid, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE);

        /// <summary>
        /// Gets the active products filtered
        /// </summary>
        /// <param name="skip">The products skip.</param>
        /// <param name="take">The take product to show.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="categoryDeviceId">The category device id.</param>
        /// <param name="hideProductsNoStock">Flag to hide products with stock = 0</param>
        /// <param name="isSelling"></param>
        /// <returns>The list of products.</returns>
        Task<PaggedData<Product>> ProductsGetActiveAsync(int skip, int take, string filter, int categoryId, int categoryDeviceId, bool hideProductsNoStock, ProductFilter filterType, bool isPosVisible = true, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE);

        /// <summary>
        /// Local products in POS async
        /// </summary>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <param name="filter"></param>
        /// <param name="categoryId"></param>
        /// <param name="categoryDeviceId"></param>
        /// <param name="hideProductsNoStock"></param>
        /// <returns></returns>
        Task<IEnumerable<Product>> ProductsRangePOSAsync(int skip, int take, string filter, int categoryId, int categoryDeviceId, bool hideProductsNoStock, ProductFilter filterType);

        /// <summary>
        /// Count companion of ProductsRangePOSAsync. Pass the same filter, category and flags so
        /// the totals match the pages.
        /// </summary>
        Task<int> ProductsCountPOSAsync(string filter, int categoryId, int categoryDeviceId, bool hideProductsNoStock, ProductFilter filterType);

        /// <summary>
        /// Repairs what CheckProductsIntegrity reports. Call the check first to see whether a
        /// repair is needed.
        /// </summary>
        void FixProductsIntegrity();

        bool CheckProductsIntegrity();

        /// <summary>
        /// Gets the active product ignoring localization
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task<Product> ProductsGetFirstActiveByCodeAsync(string filter);

        /// <summary>
        /// Gets the active product by barcode ignoring localization
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task<Product> ProductsGetFirstActiveByBarcodeAsync(string filter);
        ProductsSubCategories GetProductsSubCategory(Product product);

        #region Composed
        Task<IEnumerable<ProductsComposed>> GetProductsComposedAsync();

        Task<IEnumerable<ProductsComposed>> GetProductsComposedAsync(int parentId, int parentDeviceId);

        /// <summary>
        /// Takes the composed children together with their parent. The parent's key identifies
        /// which composition is replaced.
        /// </summary>
        Task UpdateProductsComposedAsync(IEnumerable<ProductsComposed> products, Product parent);

        Supplier GetSupplier(int id, int deviceId);

        Task<IList<Supplier>> GetSuppliersPaggedAsync(int skip, int take, string search, bool getOnlyActive, FilterDataGridSupplier filterDataGrid, SortDirection sortDirection, string sortColumn);

        Task<int> GetSuppliersCountAsync(string search, bool getOnlyActive, FilterDataGridSupplier filterDataGrid);

        Task<IEnumerable<StockFileCounting>> GetStockCountingsRangeAsync(int skip, int take, string filter, ProductFilter filterType);

        Task<int> GetStockCountingsCountAsync(string filter, ProductFilter filterType);

        Task<IEnumerable<SupplierDocLine>> GetSupplierStockInvoiceLinesAsync(int docId, int docDeviceId);

        Task<IList<SupplierDocument>> GetSupplierStockInvoiceRangeAsync(int skip, int take, string filter, string number, Supplier supplier, Product product);

        Task<int> GetSupplierStockInvoiceCountAsync(string filter, string number, Supplier supplier, Product product);

        Task<SupplierDocument> GetSupplierDocumentAsync(int id, int deviceId);

        /// <summary>
        /// Boolean filters select positive, negative or zero stock and the minimum-stock state. The
        /// category pair is nullable, so null means all categories.
        /// </summary>
        Task<IEnumerable<Reports.Entities.StockHeader>> GetProductsStocksAsync(DateTime date, bool showPositiveStock, bool showNegativeStock, bool showZeroStock, bool minStock, int? categoryId, int? categoryDeviceId);

        MenuCombo GetProductsComposedChild(int parentId, int parentDeviceId);
        #endregion Composed
        #region subcats
        Task<int> GetProductsBySubCategoryCountAsync(SubCategories subcategory);

        Task<Models.WebServiceAT.TransportDocument> GetTransportDocumentAsync(int documentId, int documentDeviceId);

        IEnumerable<StocksCategories> GetStocksCategories();

        Task<IEnumerable<StockFileCountingProducts>> GetStockCountingProductsAsync(int countingId, int deviceId);

        /// <summary>
        /// movementType is nullable, so null means all types. The count method takes the same pair.
        /// </summary>
        Task<ProductStockMovement[]> GetStockMovementsRangeAsync(string productCode, StockMovementType? movementType, int skip, int take);

        Task<int> GetStockMovementsCountAsync(string productCode, StockMovementType? movementType);

        /// <summary>
        /// Get a product next code
        /// </summary>
        string GetProductNextCode();

        /// <summary>
        /// Get a product order
        /// </summary>
        int GetProductOrder(int categoryId, int categoryDeviceId);

        /// <summary>
        /// Get a category order
        /// </summary>
        int GetCategoryOrder();

        /// <summary>
        /// Get a table order
        /// </summary>
        int GetTableOrder(int roomId, int roomDeviceId);

        /// <summary>
        /// Get a room order
        /// </summary>
        int GetRoomOrder();

        /// <summary>
        /// Get products stocks
        /// </summary>
        Task<IEnumerable<Reports.Entities.StockHeader>> GetProductsStockLinesAsync(DateTime date);

        /// <summary>
        /// Get the products sub category range.
        /// </summary>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <param name="subcategory"></param>
        /// <returns></returns>
        Task<IEnumerable<Product>> GetProductsBySubCategoryAsync(int skip, int take, SubCategories subcategory);
        #endregion
        /// <summary>
        /// Gets the active products with production not enabled
        /// </summary>
        /// <returns>Products List</returns>
        Task<IEnumerable<Product>> GetProductsActiveForStockCountingAsync();

        /// <summary>
        /// Searches the new products for the fiscal counting
        /// </summary>
        /// <param name="fileCounting"></param>
        /// <returns></returns>
        Task<IEnumerable<Product>> SearchNewProductsForCounting(StockFileCounting fileCounting);
        #endregion Products

        #region ATM

        IEnumerable<AtmReferencesProvider> GetAtmReferencesProvider(bool onlyActive);

        void UpdateAtmReferencesProvider(AtmReferencesProvider provider);

        IEnumerable<AtmReferences> GetAtmReferences();

        void UpdateAtmReferences(AtmReferences references);
        #endregion


        #region Plasty

        Task<IEnumerable<Product>> GetProductsActiveByCodesAsync(string[] codes);

        Product GetProductActiveById(int id, int deviceId);
        #endregion


        #region ETaxFree
        /// <summary>
        /// Gets the ETaxFree documents
        /// </summary>
        /// <param name="name">Document name</param>
        /// <param name="number">Document number</param>
        /// <param name="taxID">Document taxID</param>
        /// <returns>List of <see cref="ETaxFree"/>.</returns>
        Task<IEnumerable<ETaxFree>> GetETaxFreeAsync(string name, string number, string taxID);

        Task<int> GetETaxFreeCountAsync();

        /// <summary>
        /// Here take comes before skip, the reverse of most range methods. Check the argument order
        /// at call sites.
        /// </summary>
        Task<IList<ETaxFree>> GetETaxFreeRangeAsync(int take, int skip);

        Task<IEnumerable<ETaxFreeLine>> GetETaxFreeLinesAsync(int docId, int docDeviceId);

        Task UpdateETaxFreeAsync(ETaxFree eTaxFree);
        #endregion
        #region Reports

        /// <summary>
        /// selfbilling takes part in choosing the layout together with the id.
        /// </summary>
        ReportLayout GetReportById(int id, bool selfbilling);
        IEnumerable<ReportLayout> GetReports();

        ReportLayoutLocal GetReportLocal(int id);

        ReportLayoutLocal GetReportLocal(string code);

        IEnumerable<ReportLayoutLocal> GetReportsLocal(string code);

        IEnumerable<ReportLayoutLocal> GetReportsLocal();

        void DeleteReportLocal(int id);

        /// <summary>
        /// Code, name and active flag each have their own update by id. UpdateReportLocal writes a
        /// whole record.
        /// </summary>
        void UpdateReportLocalCode(int id, string code);

        void UpdateReportLocalName(int id, string name);

        void UpdateReportLocalActive(int id, bool isActive);

        void UpdateReportLocal(ReportLayoutLocal localReport);

        /// <summary>
        /// Get the documents for the report resume.
        /// </summary>
        /// <param name="organizationId">Company Id.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="deviceId">Document device.</param>
        /// <returns>List of documents.</returns>
        IEnumerable<DocumentHeader> GetDocumentHeaders(int organizationId, DateTime startDate, DateTime endDate, int? deviceId);

        /// <summary>
        /// Gets the resume of the documents for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>Resume of documents.</returns>
        IEnumerable<ReportBillingResumeDocuments> GetResumeDocuments(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the resume totals of the documents for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>Resume of totals of documents.</returns>
        ReportBillingResumeTotals GetResumeTotals(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by document for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by document</returns>
        IEnumerable<ReportBillingResumeTotalsByDoc> GetResumeTotalsByDoc(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by billing number for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by billing number</returns>
        IEnumerable<ReportBillingResumeTotalsByDoc> GetResumeTotalsByBillingNumber(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by category for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by category.</returns>
        IEnumerable<ReportBillingResumeTotalsByCategory> GetResumeTotalsByCategory(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by payments for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by payments.</returns>
        IEnumerable<ReportBillingResumeTotalsByPayments> GetResumeTotalsByPayments(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by product for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by product.</returns>
        IEnumerable<ReportBillingResumeTotalsByProduct> GetResumeTotalsByProduct(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by product type for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by product type.</returns>
        IEnumerable<ReportBillingResumeTotalsByProduct> GetResumeTotalsByProductType(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by taxes for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by taxes.</returns>
        IEnumerable<ReportBillingResumeTotalsByTaxes> GetResumeTotalsByTaxes(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by withholding for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by withholding.</returns>
        IEnumerable<ReportBillingResumeWithholdingTotals> GetResumeTotalsByWithholding(IEnumerable<DocumentHeader> documents);
        #endregion

        #region Sub Categories

        IEnumerable<SubCategories> GetSubCategories();

        /// <summary>
        /// Return the active sub categories.
        /// </summary>
        /// <returns>List of SubCategories.</returns>
        IEnumerable<SubCategories> GetSubCategoriesActive();

        #endregion

        #region Reservation

        Task<IEnumerable<DocumentHeader>> GetTablePendingDocumentAsync(int tableId, int deviceId);

        /// <summary>
        /// Gets the room admission pending document.
        /// </summary>
        /// <param name="roomId">The room id.</param>
        /// <param name="roomDeviceId">The room device id.</param>
        /// <returns>The pending room admission.</returns>
        Task<DocumentHeader> GetBookingAdmissionPendingDocumentAsync(int roomId, int roomDeviceId);

        /// <summary>
        /// Gets the booking rooms.
        /// </summary>
        /// <returns>List of BookingRoom.</returns>
        IEnumerable<BookingRoom> BookingRoomsGet();

        /// <summary>
        /// Gets the booking rooms active.
        /// </summary>
        /// <returns>List of BookingRoom.</returns>
        IEnumerable<BookingRoom> BookingRoomsGetActive();

        /// <summary>
        /// Get a booking with the default administrative data.
        /// </summary>
        /// <param name="id">Booking room id.</param>
        /// <param name="deviceid">Booking room device id.</param>
        /// <returns></returns>
        Task<BookingRoom> BookingRoomGetPropertiesAsync(int id, int deviceid);

        /// <summary>
        /// Gets a booking full record.
        /// </summary>
        /// <param name="id">Booking room id.</param>
        /// <param name="deviceid">Booking room device id.</param>
        /// <returns></returns>
        Task<BookingRoom> BookingRoomGetByIdAsync(int id, int deviceid);

        /// <summary>
        /// Remove a Room
        /// </summary>
        bool BookingRoomDelete(BookingRoom bookingRoom);

        /// <summary>
        /// Overloads for one room or many. Both return nothing.
        /// </summary>
        void BookingRoomUpdate(IEnumerable<BookingRoom> bookingRooms);

        void BookingRoomUpdate(BookingRoom bookingRoom);

        /// <summary>
        /// Gets the booking types.
        /// </summary>
        /// <returns>List of BookingType.</returns>
        IEnumerable<BookingType> GetBookingTypes();

        /// <summary>
        /// Gets a booking types.
        /// </summary>
        /// <param name="id">Booking type id.</param>
        /// <param name="deviceId">Booking type device id.</param>
        /// <returns>The BookingType.</returns>
        BookingType GetBookingType(int id, int deviceId);

        /// <summary>
        /// Set a booking type.
        /// </summary>
        /// <param name="bookingType">The BookingType to save.</param>
        void SaveBookingType(BookingType bookingType);

        /// <summary>
        /// Check if a booking type have some associated reservation.
        /// </summary>
        /// <param name="bookingType">The BookingType to check.</param>
        /// <returns>True if have an assotiation.</returns>
        bool CheckBookingTypeHaveAssociations(BookingType bookingType);

        /// <summary>
        /// Delete a booking type.
        /// </summary>
        /// <param name="bookingType">The BookingType id.</param>
        void DeleteBookingType(BookingType bookingType);

        #region Admission
        /// <summary>
        /// Checks the booking admission date collision.
        /// </summary>
        /// <param name="bookingAdmission">The booking admission.</param>
        /// <returns>Return true if has collision.</returns>
        Task<BookingAdmission> CheckBookingAdmissionDateCollisionAsync(BookingAdmission bookingAdmission);

        Task<string> BookingAdmissionUpdateAsync(BookingAdmission bookingAdmission);

        /// <summary>
        /// Batch overload with a single string result for the whole batch.
        /// </summary>
        Task<string> BookingAdmissionUpdateAsync(IEnumerable<BookingAdmission> bookingAdmissions);

        Task BookingAdmissionDeleteAsync(BookingAdmission bookingAdmission);

        Task<BookingAdmission> BookingAdmissionGetByRoomIdAsync(int id, int deviceId);

        Task<IEnumerable<BookingAdmission>> BookingAdmissionGetAllToUpdateAsync();

        Task<IEnumerable<BookingRoom>> BookingRoomGetAllToUpdateAsync();


        Task<IEnumerable<BookingAdmission>> BookingAdmissionGetAllByRoomIdAsync(int id, int deviceId);

        Task<IEnumerable<BookingAdmission>> BookingAdmissionGetAllAsync();

        /// <summary>
        /// Gets the booking admissions for a room.
        /// </summary>
        /// <param name="start">The date start.</param>
        /// <param name="end">The date end.</param>
        /// <param name="roomId">The room id.</param>
        /// <param name="roomDeviceId">The room device id.</param>
        /// <returns>A list of BookingAdmission.</returns>
        IEnumerable<BookingAdmission> BookingAdmissionGetAll(DateTime start, DateTime end, int roomId, int roomDeviceId);
        #endregion

        #endregion

        #region  Tables

        Table TableGet(int tableId, int deviceId);

        PreparationArea GetPreparationArea(int id, int deviceId);

        /// <summary>
        /// Gets the order Zones
        /// </summary>
        /// <param name="onlyActive">Select only active; flag.</param>
        /// <param name="loadPrinters">Load the printer list information.</param>
        /// <returns>A list of <see cref="PreparationArea"/>.</returns>
        IEnumerable<PreparationArea> GetPreparationAreas(bool onlyActive, bool loadPrinters = false);

        void UpdatePreparationArea(PreparationArea orderZone);

        OrderNumbering GetOrderNumbering();

        /// <summary>
        /// Lookups by number and by document key. UpdateOrderNumbering returns the stored instance.
        /// </summary>
        OrderNumbering GetOrderNumberingByNumber(int number);

        OrderNumbering GetOrderNumberingByDocument(int docId, int docDeviceId);

        DocumentHeader GetOrderNumberingDocument(OrderNumbering orderNumbering);

        OrderNumbering UpdateOrderNumbering(OrderNumbering orderNumbering);



        #region Retention Tax

        /// <summary>
        /// Returns the Retention tax values.
        /// </summary>
        /// <param name="showOnlyActive">Filter to show only active retention taxes.</param>
        /// <returns>List of the ReccurringEntity for RetentionTax.</returns>
        IEnumerable<RetentionTax> RetentionTaxGetList(bool showOnlyActive);

        void UpdateRetentionTax(RetentionTax retentionTax);

        #endregion

        #region Rooms

        IEnumerable<Room> GetRooms();

        IEnumerable<Room> GetRoomsAtive();

        #endregion Rooms
        #region  Sizes

        Size[] GetSize();

        #endregion

        IEnumerable<Table> GetTables();
        IEnumerable<Table> GetTablesActive();


        #region Vehicles
        /// <summary>
        /// Count companion of GetVehiclesRange. Pass the same search and customer pair.
        /// </summary>
        int GetVehiclesCount(string search, int customerId, int customerDeviceId);

        /// <summary>
        /// Gets a vehicle list.
        /// </summary>
        /// <param name="skip">Records to skip.</param>
        /// <param name="take">Records limit.</param>
        /// <param name="search">Search filter.</param>
        /// <param name="customerId">Customer Id.</param>
        /// <param name="customerDeviceId">Customer device Id.</param>
        /// <param name="sortColumn">Column to sort.</param>
        /// <param name="sortDirection">Sort direction.</param>
        /// <returns>List of vehicles.</returns>
        IList<Vehicle> GetVehiclesRange(int skip, int take, string search, int customerId, int customerDeviceId, string sortColumn, SortDirection sortDirection);

        /// <summary>
        /// Gets a vehicle.
        /// </summary>
        /// <param name="registration">Vehicle registration.</param>
        /// <returns>Customer vehicle</returns>
        Vehicle GetVehicle(string registration);

        /// <summary>
        /// Updates a vehicle.
        /// </summary>
        /// <param name="registration">Vehicle registration.</param>
        void UpdateVehicle(Vehicle vehicle);

        /// <summary>
        /// Removes a vehicle.
        /// </summary>
        /// <param name="registration">Vehicle registration.</param>
        void DeleteVehicle(string registration);

        #region Simple data

        #region Brands
        /// <summary>
        /// Get the brands.
        /// </summary>
        /// <returns>The brands.</returns>
        string GetVehicleBrands();

        /// <summary>
        /// Get the models.
        /// </summary>
        /// <returns>The models.</returns>
        string GetVehicleModels();

        /// <summary>
        /// Gets the fuels.
        /// </summary>
        /// <returns>The fuels.</returns>
        string GetVehicleFuels();

        /// <summary>
        /// Get the colors.
        /// </summary>
        /// <returns>The colors.</returns>
        string GetVehicleColors();

        /// <summary>
        /// Set the vehicle brands.
        /// </summary>
        /// <param name="brands">The brands.</param>
        void UpdateVehicleBrands(string brands);

        /// <summary>
        /// Set the vehicle models.
        /// </summary>
        /// <param name="models">The model.</param>
        void UpdateVehicleModels(string models);

        /// <summary>
        /// Set the vehicle fuels.
        /// </summary>
        /// <param name="fuels">The fuels.</param>
        void UpdateVehicleFuels(string fuels);

        /// <summary>
        /// Set the vehicle colors.
        /// </summary>
        /// <param name="colors">The colors.</param>
        void UpdateVehicleColors(string colors);
        #endregion

        #endregion

        #endregion
        #region VAT

        /// <summary>
        /// Returns the Tax exemptions.
        /// </summary>
        /// <returns>List of TaxExemption.</returns>
        IEnumerable<TaxExemption> TaxExemptionsGet();

        /// <summary>
        /// Returns all the Tax exemptions.
        /// </summary>
        /// <returns>List of TaxExemption.</returns>
        IEnumerable<TaxExemption> TaxExemptionsGetAll();

        /// <summary>
        /// Forces the next exemption read to refresh, with no arguments.
        /// </summary>
        void TaxExemptionsForceRefresh();

        /// <summary>
        /// Updates the tax exemptions.
        /// </summary>
        /// <param name="taxExemptions">List of tax exemptions.</param>
        void TaxExemptionsUpdate(IEnumerable<TaxExemption> taxExemptions);

        #endregion Vat

        #region Countries

        /// <summary>
        /// Gets the currencies.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="onlyAtive">Flag to select only active.</param>
        /// <returns>Enumerable of currencies.</returns>
        IEnumerable<Currency> GetCurrencies(string filter, bool onlyAtive);

        /// <summary>
        /// Gets the currency.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>Requesting currency.</returns>
        Currency GetCurrency(string code);

        /// <summary>
        /// Updates the currency.
        /// </summary>
        /// <param name="currency">The currency.</param>
        void UpdateCurrency(Currency currency);

        #endregion

        #region ProductsTempVat

        /// <summary>
        /// Returns all the product temporary vats.
        /// </summary>
        /// <param name="dateTime">Date/Time reference.</param>
        /// <returns>List of ProductTempVat.</returns>
        IEnumerable<ProductTempVat> GetProductTempVats(DateTime dateTime);

        /// <summary>
        /// Returns the product temporary vats.
        /// </summary>
        /// <param name="productId">Product Id</param>
        /// <param name="productDeviceId">Device Id</param>
        /// <returns>List of ProductTempVat.</returns>
        IEnumerable<ProductTempVat> GetProductTempVat(int productId, int productDeviceId);

        void UpdateProductTempVat(ProductTempVat productTempVat);

        void DeleteProductTempVat(int id, int deviceId);
        #endregion
        #region  ProductBatch
        /// <summary>
        /// orderBy plays the role that sortColumn has in the other range methods.
        /// </summary>
        PaggedData<ProductBatch> GetProductBatchesAll(int productId, int productDeviceId, int skip, int take, string search, string orderBy, SortDirection sortDirection);

        void UpdateProductBatch(ProductBatch productBatch);

        void RevokeProductBatch(ProductBatch productBatch);

        IEnumerable<ProductBatch> GetProductBatch(Product product);
        #endregion

        #region Warnings
        /// <summary>
        /// Gets the warnings about suspect in database values
        /// </summary>
        Task<IEnumerable<Warnings>> Warnings();
        #endregion

        #region OpenFiscal

        /// <summary>
        /// Both exemption ids are nullable. The int result is the number of products changed.
        /// </summary>
        Task<int> UpdateProductsTaxExemptions(int? oldTaxExemption, int? newTaxExemption);

        Task<int> UpdateProductsVats(int oldVat, int newVat);

        /// <summary>
        /// Moves products between categories. The old and new category pairs must each be complete.
        /// </summary>
        Task<int> UpdateProductsCategories(int oldCategoryId, int oldCategoryDeviceId, int newCategoryId, int newCategoryDeviceId);

        Task<int> UpdateCustomersTaxExemptions(int oldTaxExemption, int newTaxExemption);

        IEnumerable<DocumentApiCode> GetTransportDocumentLog();

        DocumentApiCode GetTransportDocumentLog(int documentId, int documentdeviceid);
        #endregion
        #region User

        /// <summary>
        /// Get the company users.
        /// </summary>
        /// <returns>List of users.</returns>
        IEnumerable<User> GetUsersActive();

        /// <summary>
        /// Get the users from the company list.
        /// </summary>
        /// <returns>List of users.</returns>
        IEnumerable<User> GetUsersAll();

        User UserGetById(string userid);

        User UserGetByUsername(string username);

        UserDeniedModule[] GetUserDeniedModules(string userid);

        #endregion

        #region Vat
        /// <summary>
        /// Gets a Tax Exemption from the database.
        /// </summary>
        /// <param name="code">Tax exemption code.</param>
        /// <returns>Tax exemption.</returns>
        TaxExemption GetTaxExemptionByCode(string code);

        /// <summary>
        /// Returns the Vat values.
        /// </summary>
        /// <returns>List of Vats.</returns>
        IEnumerable<Vat> GetVats();

        /// <summary>
        /// Returns the Vat values.
        /// </summary>
        /// <param name="taxDate">The document tax date</param>
        /// <returns>List of Vats.</returns>
        IEnumerable<Vat> GetVats(DateTime taxDate);

        /// <summary>
        /// Returns the all Vat values.
        /// </summary>
        /// <returns>List of Vats.</returns>
        IEnumerable<Vat> GetVatsAll();

        /// <summary>
        /// Get the most recent Vat by name.
        /// </summary>
        /// <param name="taxCode">The Vat tax code.</param>
        /// <returns>The Vat</returns>
        Vat GetVatHistoryByTaxCode(string taxCode);

        /// <summary>
        /// Update the VAT values and the VAT history.
        /// </summary>
        /// <param name="vats">The new Vats.</param>
        void UpdateVatHistory(IEnumerable<Vat> vats);


        /// <summary>
        /// Get the active country regions in the database.
        /// </summary>
        /// <returns>List of CountryRegion.</returns>
        IEnumerable<CountryRegion> GetCountryRegions();
        #endregion
        #region WorkingCashDesk

        /// <summary>
        /// Gets a cash desk report by WorkingCashDesk Id.
        /// </summary>
        /// <param name="workingCashDeskId">The WorkingCashDesk Id.</param>
        /// <param name="workingCashDeskDeviceId">The WorkingCashDesk device id.</param>
        /// <returns>The cash desk report data.</returns>
        Task<WorkingCashDesk> GetWorkingCashDeskAsync(int workingCashDeskId, int workingCashDeskDeviceId);

        /// <summary>
        /// Gets the working cash desk balance
        /// </summary>
        /// <param name="workingCashDeskId"></param>
        /// <param name="workingCashDeskDeviceId"></param>
        /// <returns></returns>
        IList<Models.WorkingCashDeskTotalsByPayments> GetWorkingCashDeskTotalResume(string userId, int workingCashDeskId = 0, int workingCashDeskDeviceId = 0);

        IEnumerable<WorkingCashDeskDocuments> GetWorkingCashDeskDocuments(IEnumerable<DocumentHeader> documents);

        WorkingCashDeskTotals GetWorkingCashDeskTotals(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by document for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by document</returns>
        IEnumerable<WorkingCashDeskTotalsByDoc> GetWorkingCashDeskTotalsByDoc(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by billing number for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by billing number</returns>
        IEnumerable<WorkingCashDeskTotalsByDoc> GetWorkingCashDeskTotalsByBillingNumber(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by document for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by document</returns>
        IEnumerable<WorkingCashDeskTotalsByProduct> GetWorkingCashDeskTotalsByProduct(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by product type for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by product type.</returns>
        IEnumerable<WorkingCashDeskTotalsByProduct> GetWorkingCashDeskTotalsByProductType(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by payments for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by payments.</returns>
        IEnumerable<Reports.Entities.WorkingCashDeskTotalsByPayments> GetWorkingCashDeskTotalsByPayments(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the totals grouped by category for the report resume.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>A list of totals by category.</returns>
        IEnumerable<WorkingCashDeskTotalsByCategory> GetWorkingCashDeskTotalsByCategory(IEnumerable<DocumentHeader> documents);

        /// <summary>
        /// Gets the report for the selected WorkingCashDesk.
        /// </summary>
        /// <param name="workingCashDeskId">The selected WorkingCashDesk Id</param>
        /// <param name="workingCashDeskDeviceId">The selected WorkingCashDesk device Id</param>
        /// <returns>List of <see cref="Reports.Entities.WorkingCashDeskMovements"/>.</returns>
        IEnumerable<Reports.Entities.WorkingCashDeskMovements> GetWorkingCashDeskMovementsReport(int workingCashDeskId, int workingCashDeskDeviceId);




        /// <summary>
        /// userId scopes the list. Sorting has the usual defaults.
        /// </summary>
        Task<PaggedData<WorkingCashDesk>> GetWorkingCashDeskListRangeAsync(int skip, int take, string userId, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE);

        /// <summary>
        /// Gets the last opened Singa working cash desk if exists.
        /// </summary>
        /// <param name="userId">The current user Id.</param>
        /// <returns>The WorkingCashDesk.</returns>
        WorkingCashDesk GetWorkingCashDeskOpened(string userId);

        /// <summary>
        /// Gets the number of opened GESSG working cash desk if exist.
        /// </summary>
        /// <param name="userId">The current user Id.</param>
        /// <returns>The number of opened GESSG working cash desk.</returns>
        int GetWorkingCashDeskOpen(string userId);

        /// <summary>
        /// Gets the open balance.
        /// </summary>
        /// <param name="userId">The current user Id.</param>
        /// <returns>The open balance.</returns>
        Task<decimal> GetWorkingCashDeskOpenBalanceAsync(string userId);

        /// <summary>
        /// Get the WorkingCashDesk selling total.
        /// </summary>
        /// <param name="workingCaskDesk">The WorkingCashDesk.</param>
        /// <returns>The selling total.</returns>
        decimal GetWorkingCashDeskSellingTotal(WorkingCashDesk workingCaskDesk);

        /// <summary>
        /// Gets the working cask desk movements that change the cash amount (cash in or cash out).
        /// </summary>
        /// <param name="workingCaskDesk">The WorkingCashDesk.</param>
        /// <returns>The list of movements.</returns>
        IEnumerable<Models.WorkingCashDeskMovements> GetWorkingCashDeskMovements(int workingCaskDeskId, int workingCashDeskDeviceId);

        #endregion WorkingCashDesk


        #region ZipCodes
        Task<IEnumerable<ZipCode>> GetZipCodesAsync(string zipCode);

        /// <summary>
        /// Bool result with no arguments.
        /// </summary>
        bool ZipCodes();

        ZipCode GetZipCode(int zipCodeId);
        #endregion
        #endregion

        /// <summary>
        /// Takes a username and returns a string.
        /// </summary>
        Task<string> InitDatabaseTrainingModeAsync(string username);

        /// <summary>
        /// Init the database device.
        /// </summary>
        /// <param name="devices">Devices to init.</param>
        /// <returns>The result of the execution.</returns>
        bool InitDbDevices(IEnumerable<ApiDevice> devices);

        Task InitDbModulesLicensesAsync(IEnumerable<LicenseModule> licenses);

        Task InitDbCurrenciesAsync(IEnumerable<Currency> currencies);

        void InitDbEletronicBillingBrokers(IEnumerable<EletronicBillingBrokers> brokers);

        /// <summary>
        /// Init the database billing data.
        /// </summary>
        /// <param name="billingData">Billing data.</param>
        /// <param name="setLastUpdateDate"></param>
        /// <returns>Nothing.</returns>
        Task InitDbBillingDataAsync(BillingData billingData, bool setLastUpdateDate);

        Task InitDbCustomersAsync(ApiCustomersModel customers);

        Task InitDbDocumentsAsync(IEnumerable<DocumentHeader> documents);

        Task InitDbCustomerPaymentsAsync(IEnumerable<CustomerPayment> customerPayments);

        Task InitDbWorkingDocumentsAsync(IEnumerable<DocumentHeader> documents);

        Task InitDbReportsAsync(IEnumerable<ReportLayout> reports);

        /// <summary>
        /// recreateFiles is passed to local file setup.
        /// </summary>
        Task InitDbLocalFilesAsync(bool recreateFiles);

        /// <summary>
        /// Changes the organization business name
        /// </summary>
        /// <param name="organization"></param>
        void ChangeOrganizationBusinessName(Organization organization);

        /// <summary>
        /// Init the database organization (nothing is inserted because is always one record updated).
        /// </summary>
        /// <param name="organization">Organization to insert.</param>
        /// <returns></returns>
        Task InitDbOrganizationAsync(ApiOrganization org);

        Task InitDbOrganizationUsersAsync(IEnumerable<User> users);

        /// <summary>
        /// Updates the user properties
        /// </summary>
        /// <param name="user"></param>
        void UpdateUserProperties(User user);

        /// <summary>
        /// Init the database products (only exists update so the products must exists in database).
        /// </summary>
        /// <param name="productsData">The products data.</param>
        /// <returns></returns>
        Task InitDbProductsAsync(ApiStocks productsData);

        /// <summary>
        /// Init the database Rooms (only exists update so the Rooms must exists in database).
        /// </summary>
        /// <param name="Rooms">The list of Rooms.</param>
        /// <returns></returns>
        Task InitDbRoomsAsync(IEnumerable<Room> rooms);

        /// <summary>
        /// Init the database Rooms (only exists update so the Rooms must exists in database).
        /// </summary>
        /// <param name="taxExemptions">The list of Rooms.</param>
        /// <returns></returns>
        Task InitDbTablesAsync(IEnumerable<Table> tables);

        Task InsertBillingDocumentSettlementsAsync(IEnumerable<BillingDocumentSettlement> billingDocumentSettlements);

        Task<IEnumerable<DocumentHeader>> IntegrateBillingDocumentsInserts();

        Task<IEnumerable<DocumentHeader>> IntegrateBillingDocumentsUpdates();

        Task<IEnumerable<Customer>> IntegrateCustomers();

        void IntegrateAllProducts();

        int IntegrateProductsCount();

        /// <summary>
        /// take limits how many products go into one batch. IntegrateProductsCount gives the total
        /// to loop over.
        /// </summary>
        ApiStocks IntegrateProducts(int take);

        ApiStocks IntegrateStocksTables();

        /// <summary>
        /// Integrates the prduccts in the API and updates the database with the integration date.
        /// </summary>
        /// <param name="apiStocks">The data to integrate.</param>
        void IntegrateProducts(ApiStocks apiStocks);

        Task<IEnumerable<DocumentHeader>> IntegrateBillingPendingDocumentsInserts();

        Task<IEnumerable<DocumentHeader>> IntegrateBillingPendingDocumentsUpdates();

        Task<IEnumerable<CustomerPayment>> IntegrateCustomerPaymentsUpdates();

        /// <summary>
        /// Updates the local database after the integration.
        /// </summary>
        /// <param name="insertedDocuments">Inserted documents.</param>
        /// <param name="updatedDocuments">Updated documents.</param>
        /// <returns></returns>
        Task IntegrateBillingDocumentsUpdateLocalDocuments(IEnumerable<DocumentHeader> insertedDocuments, IEnumerable<DocumentHeader> updatedDocuments);

        Task IntegrateCustomerUpdateLocal(IEnumerable<Customer> updatedCustomers);

        /// <summary>
        /// Updates the local database after the integration.
        /// </summary>
        /// <param name="insertedDocuments">Inserted documents.</param>
        /// <param name="updatedDocuments">Updated documents.</param>
        /// <returns></returns>
        Task IntegrateBillingPendingDocumentsUpdateLocalDocuments(IEnumerable<DocumentHeader> insertedDocuments, IEnumerable<DocumentHeader> updatedDocuments);

        Task IntegrateCustomerPaymentsLocal(IEnumerable<CustomerPayment> customerPayments);

        /// <summary>
        /// Needs documentType and a reason along with the key. The result is a string.
        /// </summary>
        Task<string> RevokeBillingDocumentAsync(int documentId, int deviceId, DocumentType documentType, string revokeReason);

        /// <summary>
        /// Update an address.
        /// </summary>
        /// <param name="address">Address to add o update.</param>
        /// <returns>Address.</returns>
        Task<Address> UpdateAddressAsync(Address address);

        /// <summary>
        /// Update a customer.
        /// </summary>
        /// <param name="countryId"></param>
        /// <param name="taxID"></param>
        /// <param name="customer">Customer to update.</param>
        Task UpdateCustomerAsync(Customer customer, string taxID);
        Task ImportCustomersAsync(Customer[] customers);

        Task ImportSuppliersAsync(Supplier[] suppliers);

        /// <summary>
        /// stockMovements decides whether the import also records stock movements.
        /// </summary>
        Task ImportProductsAsync(Product[] products, bool stockMovements);

        Task ImportCategoriesAsync(CsvProductLine[] lines);
        Task UpdateCustomerBillingSettlementsAsync(IEnumerable<BillingSettlement> customerSettlements, int customerId, int deviceId);

        void UpdateDocumentHeaderExtraProperties(DocumentHeader header);

        void UpdateDocumentCurrencyProperties(DocumentHeader document);

        /// <summary>
        /// Updates a contact information.
        /// </summary>
        /// <param name="contact">Contact to update.</param>
        Task UpdateContactAsync(Contact contact);

        /// <summary>
        /// Updates the billing corrective values.
        /// </summary>
        /// <param name="correctiveDocuments">The correctives documents.</param>
        Task UpdateBillingCorrectiveValuesAsync(IEnumerable<DocumentHeader> correctiveDocuments);

        /// <summary>
        /// Inserts a new fiscal document annulment.
        /// </summary>
        /// <param name="docAnnulment">The document annulment record.</param>
        void UpdateBillingDocumentAnnulments(IEnumerable<BillingDocumentAnnulment> docAnnulments);

        void UpdateBillingNumber(BillingNumber bn);

        /// <summary>
        /// Looks up by the tax-authority code. GetBillingNumberATCodeDuplicated reports codes used
        /// more than once.
        /// </summary>
        BillingNumber GetBillingNumberByATCode(string atCode);

        /// <summary>
        /// Gets the billing numbers with duplicated AT code
        /// </summary>
        /// <returns></returns>
        string GetBillingNumberATCodeDuplicated();

        int GetDocumentsCountByBillingNumber(int billingNumberId);

        /// <summary>
        /// Update the label report settings
        /// </summary>
        /// <param name="labelReportSettings">Label report settings to update</param>
        void UpdateLabelReportSettings(LabelReportSettings labelReportSettings);

        /// <summary>
        /// Updates the POS local device
        /// </summary>
        /// <param name="license">License to update.</param>
        void UpdateLocalDevice(LocalDevice ld);

        void UpdateLocalCustomerDisplay(CustomerDisplay customerDisplay);

        void UpdateSecondScreenConfig(SecondScreenConfig screenConfig);

        void UpdateLocalRollPaper(RollPrinter rollPaper);

        void UpdateLocalScale(Scale scales);

        /// <summary>
        /// Sets the decimal places for amounts and for taxes as two separate values.
        /// </summary>
        void UpdateOrganizationDecimalPlaces(int decimalPlaces, int decimalPlacesTaxes);

        Task UpdateOrganizationImage(byte[] image);

        Task UserImageUpdate(byte[] image, string userId);

        ReportPaperPrinterFormat GetReportPaperPrinterFormat();

        /// <summary>
        /// Update the layout formats for Paper printing
        /// </summary>
        /// <param name="reportPaperPrinterFormat">Firmats to update.</param>
        void UpdateReportPaperPrinterFormat(ReportPaperPrinterFormat reportPaperPrinterFormat);

        ReportThermalPrinterFormat GetReportThermalPrinterFormat();

        /// <summary>
        /// Update the layout formats for Thermal printing
        /// </summary>
        /// <param name="reportThermalPrinterFormat">Firmats to update.</param>
        void UpdateReportThermalPrinterFormat(ReportThermalPrinterFormat reportThermalPrinterFormat);

        void UpdatePrintingConfiguration(PrintConfiguration printConfig);

        IEnumerable<Product> GetFavoriteProducts();

        Task<bool> UpdateProductInsert(Product product);

        Task<bool> UpdateProductUpdate(Product product);

        /// <summary>
        /// Product update fed from stock file data. Returns bool.
        /// </summary>
        Task<bool> UpdateProductFromSaftStock(Product product);

        /// <summary>
        /// Returns a string rather than a bool. DeleteProductCategory follows the same pattern.
        /// </summary>
        string UpdateProductCategory(ProductCategories category);

        string DeleteProductCategory(ProductCategories category);

        /// <summary>
        /// Bool result tied to a stock counting file.
        /// </summary>
        Task<bool> CloseYearAsync(StockFileCounting fileCounting);

        Task UpdateProductsNoStockAsync();

        /// <summary>
        /// Gets all products stocks
        /// </summary>
        /// <param name="endDate"></param>
        /// <returns></returns>
        Task<Product[]> GetProductsStocksAsync(DateTime endDate);
        void UpdateProductSubCategoryAsync(SubCategories subCategory);

        Task DeleteProductSubCategoryAsync(SubCategories subCategory);

        void UpdateProductSubCategoriesAssociated(SubCategories subCategory, int productId, int productDeviceId);

        Task UpdateProductAllergenicLabelAsync(Product product);
        /// <summary>
        /// Links a movement response to a document by its key.
        /// </summary>
        Task<bool> UpdateStockMovementLog(StockMovementResponse movement, int docId, int docDeviceId);

        /// <summary>
        /// Tuple with a non-null return code. The changestatus variant below has a nullable code,
        /// so it can report no match.
        /// </summary>
        Task<(int returnCode, bool returnCodeOk, string returnMessage, DateTime returnDate)> GetRegisterInvoiceResponse(int docId, int docDeviceId);

        Task<(int? changeStatusReturnCode, bool changeStatusReturnCodeOk, string changeStatusReturnMessage, DateTime changeStatusReturnDate)> GetRegisterInvoiceResponseChangestatus(int docId, int docDeviceId);

        Task<IEnumerable<DocumentHeader>> GetBillingDocumentsToComunicate(FiscalComunication fiscalComunication);

        /// <summary>
        /// Gets pending documents to send to fiscal
        /// </summary>
        /// <param name="fiscalComunication"></param>
        /// <returns></returns>
        Task<IEnumerable<DocumentHeader>> GetPendingDocumentsToComunicate(FiscalComunication fiscalComunication);

        /// <summary>
        /// ValueTask, so await it only once.
        /// </summary>
        ValueTask<int> GetNumberDocumentsToComunicate(FiscalComunication fiscalComunication);

        Task<DocumentHeader> GetBillingDocumentToComunicate(int id, int deviceId, DocumentType type, FiscalComunication fiscalComunication, bool loadLines);

        /// <summary>
        /// changeStatus decides whether the document status changes as well as the response.
        /// </summary>
        Task UpdateBillingDocument(ResponseType response, int docId, int docDeviceId, DocumentType type, bool changeStatus);
        void UpdateSupplier(Supplier supplier);

        Task UpdateSupplierStockFileCountingAsync(StockFileCounting counting);

        /// <summary>
        /// Migrates the old supplier documents to new supplier documents format
        /// </summary>
        /// <returns></returns>
        Task MigrateSupplierDocuments();

        Task<bool> UpdateSupplierStockInvoiceAsync(SupplierDocument doc, IEnumerable<SupplierDocLine> lines);

        Task DeleteInternalDocument(InternalDocumentHeader doc);

        Task DeleteSupplierStockInvoice(SupplierDocument invoice);

        /// <summary>
        /// Deletes a supplier document line
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        Task DeleteSupplierStockInvoiceLineAsync(SupplierDocLine line);

        Task<bool> IntegrateSupplierStockInvoiceAsync(SupplierDocument doc);

        Task UpdateSupplierStockFileCountingProductsAsync(IEnumerable<StockFileCountingProducts> products);


        /// <summary>
        /// Update a room
        /// </summary>
        Task UpdateRoomAsync(Room room);

        /// <summary>
        /// Updates a table
        /// </summary>
        /// <param name="table"></param>
        Task TableUpdateAsync(Table table);

        int GetNumberOfTables();

        Task UpdateUserDeniedModulesAsync(string userId, IEnumerable<UserDeniedModule> modules);

        void UpdateTransportFile(string atDocCodeID, int id, int deviceid);

        Task UpdateTransporFileAsync(Models.Saft.FileProcResult transportFile);

        /// <summary>
        /// Async maintenance on the SQLite file. Await it before further database use.
        /// </summary>
        Task Vacuum();

        #region Utils

        /// <summary>
        /// Validation depends on countryId, so pass the country that matches the number.
        /// </summary>
        bool ValidateTaxRegistrationNumber(string value, int countryId);

        bool ValidateEmail(string email);

        #endregion Utils

        #region FoodSossWeb

        /// <summary>
        /// Returns the User task on match.
        /// </summary>
        Task<User> VerifyHashedPasswordAsync(string username, string password);
        Task<AuthToken> GetAuthTokenAsync();

        Task SaveAuthTokenAsync(AuthToken authToken);

        /// <summary>
        /// Gets the products BarCodes.
        /// </summary>
        /// <returns>Enumerable of products BarCodes.</returns>
        IEnumerable<ProductsBarCode> GetProductsBarCode();

        /// <summary>
        /// Save the BarCodes for products in the database.
        /// </summary>
        /// <param name="productsBarCodes">Description.</param>
        /// <returns>Nothing.</returns>
        Task UpdateProductsBarCodeAsync(IEnumerable<ProductsBarCode> productsBarCodes);
        #endregion FoodSoss Web

        #region Reports

        /// <summary>
        /// Gets the customers reports headers.
        /// </summary>
        /// <returns>Customers reports headers.</returns>
        Reports.Entities.CustomersHeader[] GetCustomersReportHeader();

        /// <summary>
        /// Gets the products reports headers.
        /// </summary>
        /// <returns>Customers reports headers.</returns>
        Reports.Entities.ProductsHeader[] GetProductsReportHeader();

        /// <summary>
        /// Gets the products stock warning reports headers.
        /// </summary>
        /// <returns>Customers reports headers.</returns>
        Reports.Entities.ProductsHeader[] GetProductsStockWarningReportHeader();

        /// <summary>
        /// Gets the loyalty customers report headers.
        /// </summary>
        /// <param name="start">Initial range.</param>
        /// <param name="end">End range.</param>
        /// <param name="orderBy">Order by selection</param>
        /// <param name="loadDetails">Load the sells details.</param>
        /// <returns>The customers report headers.</returns>
        Task<Reports.Entities.LoyaltyCustomersHeader> GetLoyaltyCustomersAsync(DateTime start, DateTime end, string orderBy, bool loadDetails);

        Task<Reports.Entities.SuppliersHeader> GetSuppliersReportDataAsync();

        /// <summary>
        /// Gets the customers report data.
        /// </summary>
        /// <param name="start">Initial range.</param>
        /// <param name="end">End range.</param>
        /// <param name="deviceId">The device Id.</param>
        /// <param name="name">Customer name filter.</param>
        /// <param name="orderBy">Order by selection</param>
        /// <param name="loadDetails">Load the sells details.</param>
        /// <returns>Customers report data.</returns>
        Task<Reports.Entities.CustomersSellHeader> GetCustomersSellAsync(DateTime start, DateTime end, int? deviceId, string name, string orderBy, bool loadDetails);

        /// <summary>
        /// Gets the products report data.
        /// </summary>
        /// <param name="start">Initial range.</param>
        /// <param name="end">End range.</param>
        /// <param name="deviceId">The device Id.</param>
        /// <param name="name">Product name or code filter.</param>
        /// <param name="orderBy">Order by selection</param>
        /// <returns>Products report data.</returns>
        Task<Reports.Entities.ProductsSellHeader> GetProductsSellAsync(DateTime start, DateTime end, int? deviceId, string name, string orderBy);


        #endregion Reports

        #region RGPD

        RGPD GetRGPD();

        void UpdateRGPD(RGPD rgpd);

        /// <summary>
        /// Encrypt customer data with new RGPD user password or revert private data if it's empty.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        bool EncryptPrivateDataAsync();

        /// <summary>
        /// Encrypt customer data.
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        Customer EncryptCustomerData(Customer customer);

        /// <summary>
        /// Decrypt customer.
        /// </summary>
        /// <param name="customers">Customer to decrypt.</param>
        /// <param name="logDataAccess">Insert RGPD log.</param>
        /// <returns>The decrypted customer.</returns>
        Task<Customer[]> DecryptCustomers(Customer[] customers, bool logDataAccess);

        /// <summary>
        /// Decrypts the customer.
        /// </summary>
        /// <param name="customer">The customer to decrypt.</param>
        /// <returns>Customer with decrypted data.</returns>
        Customer DecryptCustomer(Customer customer);

        /// <summary>
        /// Decrypt customer information.
        /// </summary>
        /// <param name="id">The customer Id.</param>
        /// <param name="deviceId">The customer Device Id.</param>
        /// <returns>The decrypted customer.</returns>
        Customer DecryptCustomer(int id, int deviceId);

        /// <summary>
        /// Decrypt documents.
        /// </summary>
        /// <param name="documents">The documents to decrypt.</param>
        /// <param name="logDataAccess">Insert RGPD log.</param>
        /// <returns>The decrypted documents.</returns>
        DocumentHeader DecryptDocuments(DocumentHeader document, bool logDataAccess);

        /// <summary>
        /// Decrypt documents.
        /// </summary>
        /// <param name="documents">The documents to decrypt.</param>
        /// <param name="logDataAccess">Insert RGPD log.</param>
        /// <returns>The decrypted documents.</returns>
        IEnumerable<DocumentHeader> DecryptDocuments(IEnumerable<DocumentHeader> documents, bool logDataAccess);

        /// <summary>
        /// Decrypt loyalty customer information.
        /// </summary>
        /// <param name="id">The customer Id.</param>
        /// <param name="deviceId">The customer Device Id.</param>
        /// <returns>The decrypted customer.</returns>
        LoyaltyCustomer[] DecryptLoyaltyCustomers(LoyaltyCustomer[] customers, bool logDataAccess);

        /// <summary>
        /// Decrypt loyalty customer information.
        /// </summary>
        /// <param name="id">The customer Id.</param>
        /// <param name="deviceId">The customer Device Id.</param>
        /// <returns>The decrypted customer.</returns>
        Task<LoyaltyCustomer> DecryptLoyaltyCustomer(int id, int deviceId);

        /// <summary>
        /// Decrypt suppliers.
        /// </summary>
        /// <param name="customers">Suppliers to decrypt.</param>
        /// <param name="logDataAccess">Insert RGPD log.</param>
        /// <returns>The decrypted suppliers.</returns>
        Task<Supplier[]> DecryptSuppliers(Supplier[] customers, bool logDataAccess);

        #endregion // RGPDs
        #region ETaxFree

        Task<IEnumerable<ETaxFreeProductClass>> GetProductClasses();

        #endregion
        /// <summary>
        /// Gets the billing document types (with some more properties required by the application)
        /// </summary>
        /// <returns></returns>
        IEnumerable<BillingDocumentType> GetBillingDocumentTypes();

        void UpdateBillingDocumentTypesLegalNotes(IEnumerable<BillingDocumentType> documentTypes);

        /// <summary>
        /// Gets the maximum value allow for the documents.
        /// </summary>
        /// <param name="documentType"></param>
        /// <returns></returns>
        decimal GetBillingDocumentMaxValue(DocumentType documentType);


        #region loyalty

        void DeleteCustomerLoyalty(int customerId, int customerDeviceId);

        LoyaltyCustomer GetCustomerLoyaltyFromCard(string cardNumber);

        LoyaltyCustomer GetCustomerLoyaltyFromTaxID(string taxId);

        int GetNextCardNumber();

        /// <summary>
        /// Get the Fidelity Customer App Options.
        /// </summary>
        /// <returns>The options.</returns>
        LoyaltyAppOptions GetLoyaltyAppOptions();

        /// <summary>
        /// Get the Fidelity Customer Options.
        /// </summary>
        /// <returns>The options.</returns>
        LoyaltyOptions GetLoyaltyOptions();

        /// <summary>
        /// Get the Fidelity Movements of the customer.
        /// </summary>
        /// <returns></returns>
        int GetCustomerLoyaltyMovementsCount(int customerId, int customerDeviceId);

        /// <summary>
        /// Gets the Fidelity movements.
        /// </summary>
        /// <param name="customerId">The customer id.</param>
        /// <param name="customerDeviceId">The customer device id.</param>
        /// <returns>List of LoyaltyMovement.</returns>
        LoyaltyMovement[] GetCustomerLoyaltyMovementsRange(int customerId, int customerDeviceId, string sortByColumn, SortDirection sortDirection, int skip, int take);

        /// <summary>
        /// Gets the loyalty customer with card.
        /// </summary>
        /// <returns>Loyalty customers count.</returns>
        int GetCustomersLoyaltyCount(DateTime? birthday);

        /// <summary>
        /// Gets the Fidelity Customers.
        /// </summary>
        /// <param name="filter">The data filter.</param>
        /// <param name="sortByColumn">The data field to sort.</param>
        /// <param name="sortDirection">The sort direction.</param>
        /// <param name="skip">The number of elements to skip.</param>
        /// <param name="take">The number of elements to take.</param>
        /// <returns>List of Fidelity Customers.</returns>
        IEnumerable<LoyaltyCustomer> GetCustomersLoyaltyRange(string filter, DateTime? birthday, string sortByColumn, SortDirection sortDirection, int skip = 0, int take = 10);

        LoyaltyCustomer GetLoyaltyCustomerFromBillingDocument(int documentId, int documentDeviceId);

        /// <summary>
        /// The customer pair lets the current customer's own card be left out of the check.
        /// </summary>
        bool IsCardNumberInUse(string cardNumber, int customerId, int customerDeviceId);

        /// <summary>
        /// Save the Fidelity Customer.
        /// </summary>
        /// <param name="customerDeviceId">The Fidelity Customer.</param>
        void SaveCustomerLoyalty(LoyaltyCustomer customer);

        /// <summary>
        /// Save the Fidelity Customer App Options.
        /// </summary>
        /// <param name="customerId">The new values.</param>
        void SaveLoyaltyAppOptions(LoyaltyAppOptions options);


        /// <summary>
        /// Save the Fidelity Customer Options.
        /// </summary>
        /// <param name="customerId">The new values.</param>
        void SaveLoyaltyOptions(LoyaltyOptions options);

        /// <summary>
        /// Saves the Fidelity movement.
        /// </summary>
        /// <param name="movement">The movement.</param>
        void SaveMovementLoyalty(LoyaltyMovement movement);
        #endregion

        #region Ecommerce

        Models.Ecommerce.StoreConfiguration GetStoreConfiguration();

        bool UpdateStoreConfiguration(Models.Ecommerce.StoreConfiguration configuration);

        void UpdateEcommerceProducts(IEnumerable<Models.Ecommerce.Product> products);

        int GetEcommerceProductsCount(string filter);

        IList<Models.Ecommerce.Product> GetEcommerceProductsRange(string filter, int skip, int take);

        /// <summary>
        /// Returns the last order update time. UpdateEcommerceOrders stores the orders.
        /// </summary>
        DateTime GetLastOrderUpdate();

        bool UpdateEcommerceOrders(IEnumerable<Models.Ecommerce.Order> orders);

        int GetEcommerceOrdersCount(string filter);

        IList<Models.Ecommerce.Order> GetEcommerceOrdersRange(int skip, int take, string filter);

        Task<IEnumerable<Models.Ecommerce.StockUpdate>> GetEcommerceStockMovementsToUpdate();

        /// <summary>
        /// Marks stock as synced. Call it after the movements from
        /// GetEcommerceStockMovementsToUpdate have been sent.
        /// </summary>
        void UpdateEcommerceStockLastUpdate();
        #endregion Ecommerce

    }
}
