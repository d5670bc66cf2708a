namespace EvneZo.Resources.Strings {
    using System;
    
    
    // Head of the generated AppResources class: ResourceManager, Culture and the keys
    // that sort before UpdateProductsCategories (the tail is in AppResources.Designer.cs).
    // Texts are in AppResources.resx, embedded as EvneZo.Resources.Strings.AppResources.resources.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvneZo.Resources.Strings.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Admin {
            get {
                return ResourceManager.GetString("Admin", resourceCulture);
            }
        }
        
        public static string AnotherItemContainsSameCode {
            get {
                return ResourceManager.GetString("AnotherItemContainsSameCode", resourceCulture);
            }
        }
        
        public static string AppConfiguration {
            get {
                return ResourceManager.GetString("AppConfiguration", resourceCulture);
            }
        }
        
        public static string AssociatedDocuments {
            get {
                return ResourceManager.GetString("AssociatedDocuments", resourceCulture);
            }
        }
        
        public static string AssociatedProducts {
            get {
                return ResourceManager.GetString("AssociatedProducts", resourceCulture);
            }
        }
        
        public static string AssociatedSubCategories {
            get {
                return ResourceManager.GetString("AssociatedSubCategories", resourceCulture);
            }
        }
        
        public static string BackupFolderCountMessage {
            get {
                return ResourceManager.GetString("BackupFolderCountMessage", resourceCulture);
            }
        }
        
        public static string BillingNumbers {
            get {
                return ResourceManager.GetString("BillingNumbers", resourceCulture);
            }
        }
        
        public static string BirthdateNotValid {
            get {
                return ResourceManager.GetString("BirthdateNotValid", resourceCulture);
            }
        }
        
        public static string BookingRoom {
            get {
                return ResourceManager.GetString("BookingRoom", resourceCulture);
            }
        }
        
        public static string CannotChangeCode {
            get {
                return ResourceManager.GetString("CannotChangeCode", resourceCulture);
            }
        }
        
        public static string CannotChangeName {
            get {
                return ResourceManager.GetString("CannotChangeName", resourceCulture);
            }
        }
        
        public static string CannotConnectServer {
            get {
                return ResourceManager.GetString("CannotConnectServer", resourceCulture);
            }
        }
        
        public static string CannotConnectServerAT {
            get {
                return ResourceManager.GetString("CannotConnectServerAT", resourceCulture);
            }
        }
        
        public static string CannotRevoke {
            get {
                return ResourceManager.GetString("CannotRevoke", resourceCulture);
            }
        }
        
        public static string CannotSave {
            get {
                return ResourceManager.GetString("CannotSave", resourceCulture);
            }
        }
        
        public static string CannotSaveDocument {
            get {
                return ResourceManager.GetString("CannotSaveDocument", resourceCulture);
            }
        }
        
        public static string CannotSaveDocumentAT {
            get {
                return ResourceManager.GetString("CannotSaveDocumentAT", resourceCulture);
            }
        }
        
        public static string Card {
            get {
                return ResourceManager.GetString("Card", resourceCulture);
            }
        }
        
        public static string CardCountryNotDefined {
            get {
                return ResourceManager.GetString("CardCountryNotDefined", resourceCulture);
            }
        }
        
        public static string CardNumberNotDefined {
            get {
                return ResourceManager.GetString("CardNumberNotDefined", resourceCulture);
            }
        }
        
        public static string CardNumberQuestion {
            get {
                return ResourceManager.GetString("CardNumberQuestion", resourceCulture);
            }
        }
        
        public static string CardTypeNotDefined {
            get {
                return ResourceManager.GetString("CardTypeNotDefined", resourceCulture);
            }
        }
        
        public static string CashDrawer {
            get {
                return ResourceManager.GetString("CashDrawer", resourceCulture);
            }
        }
        
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        public static string CheckLinesWithNoProductClass {
            get {
                return ResourceManager.GetString("CheckLinesWithNoProductClass", resourceCulture);
            }
        }
        
        public static string CleanBookingRoom {
            get {
                return ResourceManager.GetString("CleanBookingRoom", resourceCulture);
            }
        }
        
        public static string CloseYear {
            get {
                return ResourceManager.GetString("CloseYear", resourceCulture);
            }
        }
        
        public static string CloseYearMessage {
            get {
                return ResourceManager.GetString("CloseYearMessage", resourceCulture);
            }
        }
        
        public static string ClosingBalanceCash {
            get {
                return ResourceManager.GetString("ClosingBalanceCash", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string CodeInUse {
            get {
                return ResourceManager.GetString("CodeInUse", resourceCulture);
            }
        }
        
        public static string CoinerMachineNotPaid {
            get {
                return ResourceManager.GetString("CoinerMachineNotPaid", resourceCulture);
            }
        }
        
        public static string ConfirmSetInvoicePayed {
            get {
                return ResourceManager.GetString("ConfirmSetInvoicePayed", resourceCulture);
            }
        }
        
        public static string Contains {
            get {
                return ResourceManager.GetString("Contains", resourceCulture);
            }
        }
        
        public static string Counting {
            get {
                return ResourceManager.GetString("Counting", resourceCulture);
            }
        }
        
        public static string CustomerLoyalty {
            get {
                return ResourceManager.GetString("CustomerLoyalty", resourceCulture);
            }
        }
        
        public static string DatabaseConfiguration {
            get {
                return ResourceManager.GetString("DatabaseConfiguration", resourceCulture);
            }
        }
        
        public static string DeviceNotAuth {
            get {
                return ResourceManager.GetString("DeviceNotAuth", resourceCulture);
            }
        }
        
        public static string Devolution {
            get {
                return ResourceManager.GetString("Devolution", resourceCulture);
            }
        }
        
        public static string Divide {
            get {
                return ResourceManager.GetString("Divide", resourceCulture);
            }
        }
        
        public static string DocNumber {
            get {
                return ResourceManager.GetString("DocNumber", resourceCulture);
            }
        }
        
        public static string DocumentContainsCode {
            get {
                return ResourceManager.GetString("DocumentContainsCode", resourceCulture);
            }
        }
        
        public static string DocumentContainsCodeChangeQuestion {
            get {
                return ResourceManager.GetString("DocumentContainsCodeChangeQuestion", resourceCulture);
            }
        }
        
        public static string Ecommerce {
            get {
                return ResourceManager.GetString("Ecommerce", resourceCulture);
            }
        }
        
        public static string EditCategories {
            get {
                return ResourceManager.GetString("EditCategories", resourceCulture);
            }
        }
        
        public static string EditProducts {
            get {
                return ResourceManager.GetString("EditProducts", resourceCulture);
            }
        }
        
        public static string EditRoomsTables {
            get {
                return ResourceManager.GetString("EditRoomsTables", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailSendError {
            get {
                return ResourceManager.GetString("EmailSendError", resourceCulture);
            }
        }
        
        public static string EmailSendOk {
            get {
                return ResourceManager.GetString("EmailSendOk", resourceCulture);
            }
        }
        
        public static string EmptyDeviceId {
            get {
                return ResourceManager.GetString("EmptyDeviceId", resourceCulture);
            }
        }
        
        public static string EmptyDocument {
            get {
                return ResourceManager.GetString("EmptyDocument", resourceCulture);
            }
        }
        
        public static string EndWidth {
            get {
                return ResourceManager.GetString("EndWidth", resourceCulture);
            }
        }
        
        public static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorIntegrateCategories {
            get {
                return ResourceManager.GetString("ErrorIntegrateCategories", resourceCulture);
            }
        }
        
        public static string ErrorIntegrateProducts {
            get {
                return ResourceManager.GetString("ErrorIntegrateProducts", resourceCulture);
            }
        }
        
        public static string ErrorSavingDocument {
            get {
                return ResourceManager.GetString("ErrorSavingDocument", resourceCulture);
            }
        }
        
        public static string ErrorUpdateBillingData {
            get {
                return ResourceManager.GetString("ErrorUpdateBillingData", resourceCulture);
            }
        }
        
        public static string ErrorUpdateCustomers {
            get {
                return ResourceManager.GetString("ErrorUpdateCustomers", resourceCulture);
            }
        }
        
        public static string ErrorUpdateLocalFiles {
            get {
                return ResourceManager.GetString("ErrorUpdateLocalFiles", resourceCulture);
            }
        }
        
        public static string ErrorUpdateOrganization {
            get {
                return ResourceManager.GetString("ErrorUpdateOrganization", resourceCulture);
            }
        }
        
        public static string ErrorUpdateProducts {
            get {
                return ResourceManager.GetString("ErrorUpdateProducts", resourceCulture);
            }
        }
        
        public static string ErrorUpdateReports {
            get {
                return ResourceManager.GetString("ErrorUpdateReports", resourceCulture);
            }
        }
        
        public static string ErrorUpdateUsers {
            get {
                return ResourceManager.GetString("ErrorUpdateUsers", resourceCulture);
            }
        }
        
        public static string ErrorUpdatingTaxExemptions {
            get {
                return ResourceManager.GetString("ErrorUpdatingTaxExemptions", resourceCulture);
            }
        }
        
        public static string ETaxFree {
            get {
                return ResourceManager.GetString("ETaxFree", resourceCulture);
            }
        }
        
        public static string ETaxFreeNoQrCode {
            get {
                return ResourceManager.GetString("ETaxFreeNoQrCode", resourceCulture);
            }
        }
        
        public static string EvneZoDemoMode {
            get {
                return ResourceManager.GetString("EvneZoDemoMode", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string ExitCancelChanges {
            get {
                return ResourceManager.GetString("ExitCancelChanges", resourceCulture);
            }
        }
        
        public static string FiscalComunicationNotDefined {
            get {
                return ResourceManager.GetString("FiscalComunicationNotDefined", resourceCulture);
            }
        }
        
        public static string FSMaxValue {
            get {
                return ResourceManager.GetString("FSMaxValue", resourceCulture);
            }
        }
        
        public static string GetEmailConfig {
            get {
                return ResourceManager.GetString("GetEmailConfig", resourceCulture);
            }
        }
        
        public static string GettingBillingData {
            get {
                return ResourceManager.GetString("GettingBillingData", resourceCulture);
            }
        }
        
        public static string GettingBillingDocuments {
            get {
                return ResourceManager.GetString("GettingBillingDocuments", resourceCulture);
            }
        }
        
        public static string GettingCategories {
            get {
                return ResourceManager.GetString("GettingCategories", resourceCulture);
            }
        }
        
        public static string GettingColorsSizes {
            get {
                return ResourceManager.GetString("GettingColorsSizes", resourceCulture);
            }
        }
        
        public static string GettingCustomerPayments {
            get {
                return ResourceManager.GetString("GettingCustomerPayments", resourceCulture);
            }
        }
        
        public static string GettingCustomers {
            get {
                return ResourceManager.GetString("GettingCustomers", resourceCulture);
            }
        }
        
        public static string GettingDevices {
            get {
                return ResourceManager.GetString("GettingDevices", resourceCulture);
            }
        }
        
        public static string GettingMeasureUnits {
            get {
                return ResourceManager.GetString("GettingMeasureUnits", resourceCulture);
            }
        }
        
        public static string GettingOrganizationInfo {
            get {
                return ResourceManager.GetString("GettingOrganizationInfo", resourceCulture);
            }
        }
        
        public static string GettingOrganizationUsers {
            get {
                return ResourceManager.GetString("GettingOrganizationUsers", resourceCulture);
            }
        }
        
        public static string GettingProducts {
            get {
                return ResourceManager.GetString("GettingProducts", resourceCulture);
            }
        }
        
        public static string GettingProductsColors {
            get {
                return ResourceManager.GetString("GettingProductsColors", resourceCulture);
            }
        }
        
        public static string GettingProductsComposed {
            get {
                return ResourceManager.GetString("GettingProductsComposed", resourceCulture);
            }
        }
        
        public static string GettingProductsSizes {
            get {
                return ResourceManager.GetString("GettingProductsSizes", resourceCulture);
            }
        }
        
        public static string GettingProductsSubCategories {
            get {
                return ResourceManager.GetString("GettingProductsSubCategories", resourceCulture);
            }
        }
        
        public static string GettingReports {
            get {
                return ResourceManager.GetString("GettingReports", resourceCulture);
            }
        }
        
        public static string GettingSubCategories {
            get {
                return ResourceManager.GetString("GettingSubCategories", resourceCulture);
            }
        }
        
        public static string GettingWorkingDocuments {
            get {
                return ResourceManager.GetString("GettingWorkingDocuments", resourceCulture);
            }
        }
        
        public static string GiftCard {
            get {
                return ResourceManager.GetString("GiftCard", resourceCulture);
            }
        }
        
        public static string GiftCardDiscountCannotUsedAsPayment {
            get {
                return ResourceManager.GetString("GiftCardDiscountCannotUsedAsPayment", resourceCulture);
            }
        }
        
        public static string GiftCardNotFound {
            get {
                return ResourceManager.GetString("GiftCardNotFound", resourceCulture);
            }
        }
        
        public static string GiftCardUsed {
            get {
                return ResourceManager.GetString("GiftCardUsed", resourceCulture);
            }
        }
        
        public static string GreaterOrEqualThan {
            get {
                return ResourceManager.GetString("GreaterOrEqualThan", resourceCulture);
            }
        }
        
        public static string GreaterThan {
            get {
                return ResourceManager.GetString("GreaterThan", resourceCulture);
            }
        }
        
        public static string Incoming {
            get {
                return ResourceManager.GetString("Incoming", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string IntegrateStockCounting {
            get {
                return ResourceManager.GetString("IntegrateStockCounting", resourceCulture);
            }
        }
        
        public static string IntegratingBillingData {
            get {
                return ResourceManager.GetString("IntegratingBillingData", resourceCulture);
            }
        }
        
        public static string InvalidBillingNumber {
            get {
                return ResourceManager.GetString("InvalidBillingNumber", resourceCulture);
            }
        }
        
        public static string LessOrEqualThan {
            get {
                return ResourceManager.GetString("LessOrEqualThan", resourceCulture);
            }
        }
        
        public static string LessThan {
            get {
                return ResourceManager.GetString("LessThan", resourceCulture);
            }
        }
        
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        public static string LicenseInValid {
            get {
                return ResourceManager.GetString("LicenseInValid", resourceCulture);
            }
        }
        
        public static string LicenseNoPermission {
            get {
                return ResourceManager.GetString("LicenseNoPermission", resourceCulture);
            }
        }
        
        public static string LineNoVatExceptionCode {
            get {
                return ResourceManager.GetString("LineNoVatExceptionCode", resourceCulture);
            }
        }
        
        public static string ListBillingNumbers {
            get {
                return ResourceManager.GetString("ListBillingNumbers", resourceCulture);
            }
        }
        
        public static string ListCustomers {
            get {
                return ResourceManager.GetString("ListCustomers", resourceCulture);
            }
        }
        
        public static string ListDocuments {
            get {
                return ResourceManager.GetString("ListDocuments", resourceCulture);
            }
        }
        
        public static string ListEcommerce {
            get {
                return ResourceManager.GetString("ListEcommerce", resourceCulture);
            }
        }
        
        public static string ListPaymentMechanisms {
            get {
                return ResourceManager.GetString("ListPaymentMechanisms", resourceCulture);
            }
        }
        
        public static string ListProducts {
            get {
                return ResourceManager.GetString("ListProducts", resourceCulture);
            }
        }
        
        public static string ListReports {
            get {
                return ResourceManager.GetString("ListReports", resourceCulture);
            }
        }
        
        public static string ListSuppliers {
            get {
                return ResourceManager.GetString("ListSuppliers", resourceCulture);
            }
        }
        
        public static string ListTables {
            get {
                return ResourceManager.GetString("ListTables", resourceCulture);
            }
        }
        
        public static string ListUsers {
            get {
                return ResourceManager.GetString("ListUsers", resourceCulture);
            }
        }
        
        public static string ListVats {
            get {
                return ResourceManager.GetString("ListVats", resourceCulture);
            }
        }
        
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        public static string LocalServerConnectionInvalid {
            get {
                return ResourceManager.GetString("LocalServerConnectionInvalid", resourceCulture);
            }
        }
        
        public static string LoginFailed {
            get {
                return ResourceManager.GetString("LoginFailed", resourceCulture);
            }
        }
        
        public static string LoginLocal {
            get {
                return ResourceManager.GetString("LoginLocal", resourceCulture);
            }
        }
        
        public static string LoginLocalFailed {
            get {
                return ResourceManager.GetString("LoginLocalFailed", resourceCulture);
            }
        }
        
        public static string MailCredentialsMissingDefinitions {
            get {
                return ResourceManager.GetString("MailCredentialsMissingDefinitions", resourceCulture);
            }
        }
        
        public static string MinDocumentDate {
            get {
                return ResourceManager.GetString("MinDocumentDate", resourceCulture);
            }
        }
        
        public static string MissingBillingNumbers {
            get {
                return ResourceManager.GetString("MissingBillingNumbers", resourceCulture);
            }
        }
        
        public static string MissingBillingNumbersTryUpdate {
            get {
                return ResourceManager.GetString("MissingBillingNumbersTryUpdate", resourceCulture);
            }
        }
        
        public static string MissingBillingRequirements {
            get {
                return ResourceManager.GetString("MissingBillingRequirements", resourceCulture);
            }
        }
        
        public static string NameNotDefined {
            get {
                return ResourceManager.GetString("NameNotDefined", resourceCulture);
            }
        }
        
        public static string NewVersionFound {
            get {
                return ResourceManager.GetString("NewVersionFound", resourceCulture);
            }
        }
        
        public static string NoAssociatedDocuments {
            get {
                return ResourceManager.GetString("NoAssociatedDocuments", resourceCulture);
            }
        }
        
        public static string NoBillingNumbers {
            get {
                return ResourceManager.GetString("NoBillingNumbers", resourceCulture);
            }
        }
        
        public static string NoBrokersFound {
            get {
                return ResourceManager.GetString("NoBrokersFound", resourceCulture);
            }
        }
        
        public static string NoCustomer {
            get {
                return ResourceManager.GetString("NoCustomer", resourceCulture);
            }
        }
        
        public static string NoCustomerAddress {
            get {
                return ResourceManager.GetString("NoCustomerAddress", resourceCulture);
            }
        }
        
        public static string NoCustomerAssociatedToCard {
            get {
                return ResourceManager.GetString("NoCustomerAssociatedToCard", resourceCulture);
            }
        }
        
        public static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        public static string NoMailCredentialsDefined {
            get {
                return ResourceManager.GetString("NoMailCredentialsDefined", resourceCulture);
            }
        }
        
        public static string NoModulesFound {
            get {
                return ResourceManager.GetString("NoModulesFound", resourceCulture);
            }
        }
        
        public static string NoPassword {
            get {
                return ResourceManager.GetString("NoPassword", resourceCulture);
            }
        }
        
        public static string NoPaymentMechanism {
            get {
                return ResourceManager.GetString("NoPaymentMechanism", resourceCulture);
            }
        }
        
        public static string NoPermission {
            get {
                return ResourceManager.GetString("NoPermission", resourceCulture);
            }
        }
        
        public static string NoSmtpHost {
            get {
                return ResourceManager.GetString("NoSmtpHost", resourceCulture);
            }
        }
        
        public static string NoTableBillingNumber {
            get {
                return ResourceManager.GetString("NoTableBillingNumber", resourceCulture);
            }
        }
        
        public static string NotAvailableCurrentLicense {
            get {
                return ResourceManager.GetString("NotAvailableCurrentLicense", resourceCulture);
            }
        }
        
        public static string NotEqual {
            get {
                return ResourceManager.GetString("NotEqual", resourceCulture);
            }
        }
        
        public static string NoUpdatesFound {
            get {
                return ResourceManager.GetString("NoUpdatesFound", resourceCulture);
            }
        }
        
        public static string NoUsers {
            get {
                return ResourceManager.GetString("NoUsers", resourceCulture);
            }
        }
        
        public static string NoWorkingCashDeskOpenedTable {
            get {
                return ResourceManager.GetString("NoWorkingCashDeskOpenedTable", resourceCulture);
            }
        }
        
        public static string NumberOfPersons {
            get {
                return ResourceManager.GetString("NumberOfPersons", resourceCulture);
            }
        }
        
        public static string OpenCloseCashDesk {
            get {
                return ResourceManager.GetString("OpenCloseCashDesk", resourceCulture);
            }
        }
        
        public static string OpeningBalanceCash {
            get {
                return ResourceManager.GetString("OpeningBalanceCash", resourceCulture);
            }
        }
        
        public static string Order {
            get {
                return ResourceManager.GetString("Order", resourceCulture);
            }
        }
        
        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        public static string Pay {
            get {
                return ResourceManager.GetString("Pay", resourceCulture);
            }
        }
        
        public static string PaymentMechanisms {
            get {
                return ResourceManager.GetString("PaymentMechanisms", resourceCulture);
            }
        }
        
        public static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        public static string POS {
            get {
                return ResourceManager.GetString("POS", resourceCulture);
            }
        }
        
        public static string Purchases {
            get {
                return ResourceManager.GetString("Purchases", resourceCulture);
            }
        }
        
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        public static string Receipt {
            get {
                return ResourceManager.GetString("Receipt", resourceCulture);
            }
        }
        
        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        public static string ResidenceCountryNotDefined {
            get {
                return ResourceManager.GetString("ResidenceCountryNotDefined", resourceCulture);
            }
        }
        
        public static string Revoke {
            get {
                return ResourceManager.GetString("Revoke", resourceCulture);
            }
        }
        
        public static string RoomBooking {
            get {
                return ResourceManager.GetString("RoomBooking", resourceCulture);
            }
        }
        
        public static string SAFT {
            get {
                return ResourceManager.GetString("SAFT", resourceCulture);
            }
        }
        
        public static string SaveOk {
            get {
                return ResourceManager.GetString("SaveOk", resourceCulture);
            }
        }
        
        public static string Scheduler {
            get {
                return ResourceManager.GetString("Scheduler", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SearchNewProductsNeedToSaveCounting {
            get {
                return ResourceManager.GetString("SearchNewProductsNeedToSaveCounting", resourceCulture);
            }
        }
        
        public static string SearchUpdate {
            get {
                return ResourceManager.GetString("SearchUpdate", resourceCulture);
            }
        }
        
        public static string SelfBillingWrongCustomer {
            get {
                return ResourceManager.GetString("SelfBillingWrongCustomer", resourceCulture);
            }
        }
        
        public static string SelfBillingWrongSupplier {
            get {
                return ResourceManager.GetString("SelfBillingWrongSupplier", resourceCulture);
            }
        }
        
        public static string SellerNumber {
            get {
                return ResourceManager.GetString("SellerNumber", resourceCulture);
            }
        }
        
        public static string SetDocumentAsPaidQuestion {
            get {
                return ResourceManager.GetString("SetDocumentAsPaidQuestion", resourceCulture);
            }
        }
        
        public static string StartWidth {
            get {
                return ResourceManager.GetString("StartWidth", resourceCulture);
            }
        }
        
        public static string Statistics {
            get {
                return ResourceManager.GetString("Statistics", resourceCulture);
            }
        }
        
        public static string Stock {
            get {
                return ResourceManager.GetString("Stock", resourceCulture);
            }
        }
        
        public static string SyncWithServer {
            get {
                return ResourceManager.GetString("SyncWithServer", resourceCulture);
            }
        }
        
        public static string Tables {
            get {
                return ResourceManager.GetString("Tables", resourceCulture);
            }
        }
        
        public static string Tare {
            get {
                return ResourceManager.GetString("Tare", resourceCulture);
            }
        }
        
        public static string TareFix {
            get {
                return ResourceManager.GetString("TareFix", resourceCulture);
            }
        }
        
        public static string TareOff {
            get {
                return ResourceManager.GetString("TareOff", resourceCulture);
            }
        }
        
        public static string TaxExemptionNotDefined {
            get {
                return ResourceManager.GetString("TaxExemptionNotDefined", resourceCulture);
            }
        }
        
        public static string TaxExemptions {
            get {
                return ResourceManager.GetString("TaxExemptions", resourceCulture);
            }
        }
        
        public static string TravelerTaxIDNotValid {
            get {
                return ResourceManager.GetString("TravelerTaxIDNotValid", resourceCulture);
            }
        }
        
        public static string UIChangeBillingNumber {
            get {
                return ResourceManager.GetString("UIChangeBillingNumber", resourceCulture);
            }
        }
        
        public static string UICloseWorkingDesk {
            get {
                return ResourceManager.GetString("UICloseWorkingDesk", resourceCulture);
            }
        }
        
        public static string UICustomerShortcut {
            get {
                return ResourceManager.GetString("UICustomerShortcut", resourceCulture);
            }
        }
        
        public static string UILogin {
            get {
                return ResourceManager.GetString("UILogin", resourceCulture);
            }
        }
        
        public static string UISaveAndPrint {
            get {
                return ResourceManager.GetString("UISaveAndPrint", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UpdateAvailable {
            get {
                return ResourceManager.GetString("UpdateAvailable", resourceCulture);
            }
        }
        
        public static string UpdateAvailableMessage {
            get {
                return ResourceManager.GetString("UpdateAvailableMessage", resourceCulture);
            }
        }
        
        public static string UpdateOk {
            get {
                return ResourceManager.GetString("UpdateOk", resourceCulture);
            }
        }
    }
}
