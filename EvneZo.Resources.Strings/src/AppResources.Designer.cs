namespace EvneZo.Resources.Strings {
    public partial class AppResources {
        
        public static string UpdateProductsCategories {
            get {
                return ResourceManager.GetString("UpdateProductsCategories", resourceCulture);
            }
        }
        
        public static string Updater {
            get {
                return ResourceManager.GetString("Updater", resourceCulture);
            }
        }
        
        public static string UpdaterCheck {
            get {
                return ResourceManager.GetString("UpdaterCheck", resourceCulture);
            }
        }
        
        public static string UpdaterMessage {
            get {
                return ResourceManager.GetString("UpdaterMessage", resourceCulture);
            }
        }
        
        public static string UpdateWithErrors {
            get {
                return ResourceManager.GetString("UpdateWithErrors", resourceCulture);
            }
        }
        
        public static string UpdatingBillingData {
            get {
                return ResourceManager.GetString("UpdatingBillingData", resourceCulture);
            }
        }
        
        public static string UpdatingBillingDocuments {
            get {
                return ResourceManager.GetString("UpdatingBillingDocuments", resourceCulture);
            }
        }
        
        public static string UpdatingCategories {
            get {
                return ResourceManager.GetString("UpdatingCategories", resourceCulture);
            }
        }
        
        public static string UpdatingColorsSizes {
            get {
                return ResourceManager.GetString("UpdatingColorsSizes", resourceCulture);
            }
        }
        
        public static string UpdatingCovenants {
            get {
                return ResourceManager.GetString("UpdatingCovenants", resourceCulture);
            }
        }
        
        public static string UpdatingCustomerPayments {
            get {
                return ResourceManager.GetString("UpdatingCustomerPayments", resourceCulture);
            }
        }
        
        public static string UpdatingCustomers {
            get {
                return ResourceManager.GetString("UpdatingCustomers", resourceCulture);
            }
        }
        
        public static string UpdatingDevices {
            get {
                return ResourceManager.GetString("UpdatingDevices", resourceCulture);
            }
        }
        
        public static string UpdatingEmailConfig {
            get {
                return ResourceManager.GetString("UpdatingEmailConfig", resourceCulture);
            }
        }
        
        public static string UpdatingLicense {
            get {
                return ResourceManager.GetString("UpdatingLicense", resourceCulture);
            }
        }
        
        public static string UpdatingMeasureUnits {
            get {
                return ResourceManager.GetString("UpdatingMeasureUnits", resourceCulture);
            }
        }
        
        public static string UpdatingOrganization {
            get {
                return ResourceManager.GetString("UpdatingOrganization", resourceCulture);
            }
        }
        
        public static string UpdatingOrganizationUsers {
            get {
                return ResourceManager.GetString("UpdatingOrganizationUsers", resourceCulture);
            }
        }
        
        public static string UpdatingProducts {
            get {
                return ResourceManager.GetString("UpdatingProducts", resourceCulture);
            }
        }
        
        public static string UpdatingProductsColors {
            get {
                return ResourceManager.GetString("UpdatingProductsColors", resourceCulture);
            }
        }
        
        public static string UpdatingProductsComposed {
            get {
                return ResourceManager.GetString("UpdatingProductsComposed", resourceCulture);
            }
        }

        public static string UpdatingProductsSizes {
            get {
                return ResourceManager.GetString("UpdatingProductsSizes", resourceCulture);
            }
        }

        public static string UpdatingProductsSubCategories {
            get {
                return ResourceManager.GetString("UpdatingProductsSubCategories", resourceCulture);
            }
        }

        public static string UpdatingReports {
            get {
                return ResourceManager.GetString("UpdatingReports", resourceCulture);
            }
        }
        
        public static string UpdatingSubCategories {
            get {
                return ResourceManager.GetString("UpdatingSubCategories", resourceCulture);
            }
        }
        
        public static string UpdatingWorkingDocuments {
            get {
                return ResourceManager.GetString("UpdatingWorkingDocuments", resourceCulture);
            }
        }
        
        public static string UploadNewLicense {
            get {
                return ResourceManager.GetString("UploadNewLicense", resourceCulture);
            }
        }
        
        public static string Use {
            get {
                return ResourceManager.GetString("Use", resourceCulture);
            }
        }
        
        public static string UseCashDrawer {
            get {
                return ResourceManager.GetString("UseCashDrawer", resourceCulture);
            }
        }
        
        public static string UseCashDrawerDescription {
            get {
                return ResourceManager.GetString("UseCashDrawerDescription", resourceCulture);
            }
        }
        
        public static string UseCompactReport {
            get {
                return ResourceManager.GetString("UseCompactReport", resourceCulture);
            }
        }
        
        public static string UseCompactReportMessage {
            get {
                return ResourceManager.GetString("UseCompactReportMessage", resourceCulture);
            }
        }
        
        public static string UseCustomerDisplay {
            get {
                return ResourceManager.GetString("UseCustomerDisplay", resourceCulture);
            }
        }
        
        public static string UseCustomerDisplayDescription {
            get {
                return ResourceManager.GetString("UseCustomerDisplayDescription", resourceCulture);
            }
        }
        
        public static string Used {
            get {
                return ResourceManager.GetString("Used", resourceCulture);
            }
        }
        
        public static string UseOrderNumberingSystem {
            get {
                return ResourceManager.GetString("UseOrderNumberingSystem", resourceCulture);
            }
        }
        
        public static string UsePercent {
            get {
                return ResourceManager.GetString("UsePercent", resourceCulture);
            }
        }
        
        public static string UsePrice {
            get {
                return ResourceManager.GetString("UsePrice", resourceCulture);
            }
        }
        
        public static string UsePrintTool {
            get {
                return ResourceManager.GetString("UsePrintTool", resourceCulture);
            }
        }
        
        public static string UserCanChangeConfiguration {
            get {
                return ResourceManager.GetString("UserCanChangeConfiguration", resourceCulture);
            }
        }
        
        public static string UserCanChangeConfigurationDescription {
            get {
                return ResourceManager.GetString("UserCanChangeConfigurationDescription", resourceCulture);
            }
        }
        
        public static string UserCanChangeProductPOS {
            get {
                return ResourceManager.GetString("UserCanChangeProductPOS", resourceCulture);
            }
        }
        
        public static string UserCanChangeProductPOSDescription {
            get {
                return ResourceManager.GetString("UserCanChangeProductPOSDescription", resourceCulture);
            }
        }
        
        public static string UserCanPrintGiftReport {
            get {
                return ResourceManager.GetString("UserCanPrintGiftReport", resourceCulture);
            }
        }
        
        public static string UserCanPrintGiftReportDescription {
            get {
                return ResourceManager.GetString("UserCanPrintGiftReportDescription", resourceCulture);
            }
        }
        
        public static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }
        
        public static string UseScale {
            get {
                return ResourceManager.GetString("UseScale", resourceCulture);
            }
        }
        
        public static string UseScaleDescription {
            get {
                return ResourceManager.GetString("UseScaleDescription", resourceCulture);
            }
        }
        
        public static string UseScheduler {
            get {
                return ResourceManager.GetString("UseScheduler", resourceCulture);
            }
        }
        
        public static string UseSchedulerDescription {
            get {
                return ResourceManager.GetString("UseSchedulerDescription", resourceCulture);
            }
        }
        
        public static string UseSimplePOSLine {
            get {
                return ResourceManager.GetString("UseSimplePOSLine", resourceCulture);
            }
        }
        
        public static string UseSimplePOSLineDescription {
            get {
                return ResourceManager.GetString("UseSimplePOSLineDescription", resourceCulture);
            }
        }
        
        public static string UseSqlServer {
            get {
                return ResourceManager.GetString("UseSqlServer", resourceCulture);
            }
        }
        
        public static string UseSqlServerDescription {
            get {
                return ResourceManager.GetString("UseSqlServerDescription", resourceCulture);
            }
        }
        
        public static string UseSsl {
            get {
                return ResourceManager.GetString("UseSsl", resourceCulture);
            }
        }
        
        public static string UseTables {
            get {
                return ResourceManager.GetString("UseTables", resourceCulture);
            }
        }
        
        public static string UseTablesDescription {
            get {
                return ResourceManager.GetString("UseTablesDescription", resourceCulture);
            }
        }
        
        public static string UseValue {
            get {
                return ResourceManager.GetString("UseValue", resourceCulture);
            }
        }
        
        public static string Validate {
            get {
                return ResourceManager.GetString("Validate", resourceCulture);
            }
        }
        
        public static string ValidChars {
            get {
                return ResourceManager.GetString("ValidChars", resourceCulture);
            }
        }
        
        public static string ValidPointsInMonths {
            get {
                return ResourceManager.GetString("ValidPointsInMonths", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string VatIseNotDefined {
            get {
                return ResourceManager.GetString("VatIseNotDefined", resourceCulture);
            }
        }
        
        public static string VatNotDefined {
            get {
                return ResourceManager.GetString("VatNotDefined", resourceCulture);
            }
        }
        
        public static string VATPercentage {
            get {
                return ResourceManager.GetString("VATPercentage", resourceCulture);
            }
        }
        
        public static string Vats {
            get {
                return ResourceManager.GetString("Vats", resourceCulture);
            }
        }
        
        public static string VATValue {
            get {
                return ResourceManager.GetString("VATValue", resourceCulture);
            }
        }
        
        public static string Vehicle {
            get {
                return ResourceManager.GetString("Vehicle", resourceCulture);
            }
        }
        
        public static string VehicleID {
            get {
                return ResourceManager.GetString("VehicleID", resourceCulture);
            }
        }
        
        public static string Vehicles {
            get {
                return ResourceManager.GetString("Vehicles", resourceCulture);
            }
        }
        
        public static string Vies {
            get {
                return ResourceManager.GetString("Vies", resourceCulture);
            }
        }
        
        public static string ViewAssociatedDocuments {
            get {
                return ResourceManager.GetString("ViewAssociatedDocuments", resourceCulture);
            }
        }
        
        public static string VIN {
            get {
                return ResourceManager.GetString("VIN", resourceCulture);
            }
        }
        
        public static string VisibleToSell {
            get {
                return ResourceManager.GetString("VisibleToSell", resourceCulture);
            }
        }
        
        public static string WaitMillisecondsBeforeCut {
            get {
                return ResourceManager.GetString("WaitMillisecondsBeforeCut", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WarningDifference {
            get {
                return ResourceManager.GetString("WarningDifference", resourceCulture);
            }
        }
        
        public static string Webservice {
            get {
                return ResourceManager.GetString("Webservice", resourceCulture);
            }
        }
        
        public static string Website {
            get {
                return ResourceManager.GetString("Website", resourceCulture);
            }
        }
        
        public static string Wednesday {
            get {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }
        
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        public static string WeekDays {
            get {
                return ResourceManager.GetString("WeekDays", resourceCulture);
            }
        }
        
        public static string When {
            get {
                return ResourceManager.GetString("When", resourceCulture);
            }
        }
        
        public static string Where {
            get {
                return ResourceManager.GetString("Where", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string WithholdingTax {
            get {
                return ResourceManager.GetString("WithholdingTax", resourceCulture);
            }
        }
        
        public static string WorkingCashDesk {
            get {
                return ResourceManager.GetString("WorkingCashDesk", resourceCulture);
            }
        }
        
        public static string WorkingCashDeskMovements {
            get {
                return ResourceManager.GetString("WorkingCashDeskMovements", resourceCulture);
            }
        }
        
        public static string WorkingCashDeskOperations {
            get {
                return ResourceManager.GetString("WorkingCashDeskOperations", resourceCulture);
            }
        }
        
        public static string WorkingCashOpenError {
            get {
                return ResourceManager.GetString("WorkingCashOpenError", resourceCulture);
            }
        }
        
        public static string WorkingDocuments {
            get {
                return ResourceManager.GetString("WorkingDocuments", resourceCulture);
            }
        }
        
        public static string Workshop {
            get {
                return ResourceManager.GetString("Workshop", resourceCulture);
            }
        }
        
        public static string WorkWeek {
            get {
                return ResourceManager.GetString("WorkWeek", resourceCulture);
            }
        }
        
        public static string WrongBillingReportSelected {
            get {
                return ResourceManager.GetString("WrongBillingReportSelected", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string ZipCode {
            get {
                return ResourceManager.GetString("ZipCode", resourceCulture);
            }
        }
    }
}
