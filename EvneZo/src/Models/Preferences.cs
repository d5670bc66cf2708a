/*
 * Stores one preference as a string Key and string Value, and lists the known key names as
 * constants. Cast converts a stored string into a typed value and falls back to a given default.
 */
namespace EvneZo.Models
{
    using System;
    using EvneZo.Interfaces;
    using System.Globalization;

    public sealed class Preferences
    {
        public const string SAFT_PREFERENCES = "SaftPreferences";

        // api_documents_upload = domínio para documentos
        public const string API_DOCUMENTS_UPLOAD = "api_documents_upload";

        // api_products_upload = domínio para produtos
        public const string API_PRODUCTS_UPLOAD = "api_products_upload";

        // api_ecommerce_upload = domínio para ecomerce
        public const string API_ECOMMERCE_UPLOAD = "api_ecommerce_upload";

        // Adciona um separador de grupo no sequencial de documentos
        public const string NUMBER_GROUP_SEPARATOR = "NumberGroupSeparator";

        // Não mostrar ao utilizador a calculadora do QT no POS
        public const string SHOW_QT_CALCULATION = "ShowQtCalculation";

        // Definebilidade de quando imprime o recibo ponto ou virgula
        public const string TAX_FORMAT = "taxFormat";
        public const string QT_FORMAT = "qtFormat";

        // Quantidade de produtos para carregar numa página
        public const string PRODUCTS_PAGE_TAKE = "ProductsPage.Take";

        // Faturas a filtrar nos diálogo de adiantamentos e liquidações
        public const string DIALOG_INVOICES_TO_PAY_TAKE = "DialogInvoicesToPay.Take";

        // Postergar o documento de Recibos de IVA atéa ao momento da sequencial do documento ser escrita na cadeia de hash?
        public const string USE_RECEIPT_VAT_REPORT = "UseReceiptVatReport";

        public const string VIEW_DIALOG_CUSTOMERS_PAGE_SETTINGS = "View_DialogCustomersPage_Settings";

        public const string VIEW_POS_CUSTOMERS_PAGE_SETTINGS = "View_PosCustomersPage_Settings";
        public const string VIEW_POS_SUPPLIERS_PAGE_SETTINGS = "View_PosSuppliersPage_Settings";

        public const string VIEW_POS_PRODUCTS_PAGE_SETTINGS = "View_PosProductsPage_Settings";

        public const string OPEN_CASH_DRAWER_ON_DOCUMENT_SAVE = "OpenCashDrawerOnDocumentSave";

        public const string SHOW_SIMPLE_PAY_DOCUMENT_VIEW = "ShowSimplePayDocumentView";

        public const string BILLINGNUMBER_PAGE_TAKE = "BillingNumberPage.Take";

        public const string VIEW_BILLING_DOCUMENTS_PAGE_SETTINGS = "View_BillingDocumentsPage_Settings";

        public const string VIEW_CUSTOMERS_ORDER_NUMBER_AS_INT = "View_Customers_OrderNumberAsInt";

        public const string LOG_AT_WEBSERVICE = "LogATWebservice";

        public const string VEHICLE_LIST_TAKE = "VehicleList.Take";

        public const string POS_ORDER_FILE_COUNTING_AUTO_SAVE_MINUTES = "PosOrderFileCounting.AutoSaveMinutes";
        public const string POS_ORDER_FILE_COUNTING_VOICE = "PosOrderFileCounting.Voice";
        public const string POS_ORDER_FILE_COUNTING_AUTO_SPEECH = "PosOrderFileCounting.AutoSpeech";

        public const string ROLL_LOGO = "RollLogo";

        public const string REPORT_MARGINS = "ReportMargins";

        public const string POS_DEFAULT_DOCUMENT = "POSDefaultDocument";

        public const string BOOKING_ROOM_LASTUPDATE = "BookingRoom.LastUpdate";
        #region properties

        public string Key { get; set; }

        public string Value { get; set; }
        #endregion properties

        /// <summary>
        /// A null, empty or whitespace value returns defaultValue without parsing. Any parse error
        /// is logged through log and also returns defaultValue. Because log is called inside the
        /// catch, it must not be null whenever parsing can fail.
        /// </summary>
        public static T Cast<T>(String value, T defaultValue, ILoggerService log)
        {
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            try
            {
                object r;
                if (typeof(T) == typeof(decimal))
                {
                    // Every lowercase "m" is removed, so a value with a decimal suffix such as
                    // "12.5m" parses.
                    value = value.Replace("m", string.Empty);
                    // The culture depends on the text. If the text has a dot, the invariant
                    // culture is used, so "12.5" gives 12.5. Otherwise pt-PT is used, where the
                    // comma is the decimal separator, so "12,5" also gives 12.5.
                    r = decimal.Parse(value, value.Contains(".") ? CultureInfo.InvariantCulture : new CultureInfo("pt-PT"));
                }
                else if (typeof(T) == typeof(int))
                    r = int.Parse(value);
                else if (typeof(T) == typeof(bool))
                {
                    // "1" and "0" map to true and false. Any other text goes to bool.Parse, which
                    // accepts "true" or "false" in any case and throws on anything else, and that
                    // exception lands in the catch.
                    if (value.Equals("1", StringComparison.OrdinalIgnoreCase))
                        r = true;
                    else if (value.Equals("0", StringComparison.OrdinalIgnoreCase))
                        r = false;
                    else
                        r = bool.Parse(value);
                }
                else
                    r = Convert.ChangeType(value, typeof(T));
                // Other types go through Convert.ChangeType, and a failed conversion or cast is
                // caught below.
                return (T)(r);
            }
            catch (Exception e)
            {
                log.LogException(e);
                return defaultValue;
            }
        }
    }
}
