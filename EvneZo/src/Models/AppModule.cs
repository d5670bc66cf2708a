/*
 * Identifies application modules by explicit numbers 1 to 27 with no gaps. Because each value is
 * fixed, reordering members leaves stored numbers unchanged. Zero matches no module, so an
 * uninitialised AppModule is not a valid module.
 */
namespace EvneZo.Models
{
    public enum AppModule
    {
        POS = 1,
        OpenCloseCashDesk = 2,
        SyncWithServer = 3,
        DatabaseConfiguration = 4,
        AppConfiguration = 5,
        Tables = 6,
        ListTables = 7,
        ListDocuments = 8,
        Purchases = 9,
        ListCustomers = 10,
        ListBillingNumbers = 11,
        Statistics = 12,
        Scheduler = 13,
        CustomerLoyalty = 14,
        RoomBooking = 15,
        ListProducts = 16,
        ListUsers = 17,
        ListSuppliers = 18,
        ListPaymentMechanisms = 19,
        ListVats = 20,
        ListReports = 21,
        ListEcommerce = 22,
        Admin = 23,
        EditProducts = 24,
        EditCategories = 25,
        EditRoomsTables = 26,
        SAFT = 27,
    }
}
