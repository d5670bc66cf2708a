namespace EvneZo.Models
{
    /// <summary>
    /// A customer as the customer grid and the in-memory cache hold it: the Customer row joined
    /// with its billing address and contact. The cache table is also named Customer, so queries on
    /// the cache read these columns. Text fields arrive encrypted from the database and are
    /// decrypted before they go into the cache.
    /// </summary>
    public sealed class CustomerViewModel
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string TaxRegistrationNumber { get; set; }
        public bool IsActive { get; set; }
        public bool IsFavorite { get; set; }
        public bool SelfBillingIndicator { get; set; }
        public decimal? MaxCurrentAccount { get; set; }
        public decimal? DiscountPercent { get; set; }
        public string AddressFull { get; set; }
        public string ContactName { get; set; }
        public string Telephone { get; set; }
        public string MobilePhone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }

        /// <summary>
        /// CREATE TABLE of the cache table Customer, keyed by (Id, DeviceId).
        /// </summary>
        public static string Sql()
        {
            return @"CREATE TABLE IF NOT EXISTS Customer (
Id INTEGER NOT NULL, DeviceId INTEGER NOT NULL, Number TEXT, Name TEXT, TaxRegistrationNumber TEXT,
IsActive INTEGER, IsFavorite INTEGER, SelfBillingIndicator INTEGER, MaxCurrentAccount NUMERIC, DiscountPercent NUMERIC,
AddressFull TEXT, ContactName TEXT, Telephone TEXT, MobilePhone TEXT, Fax TEXT, Email TEXT, Website TEXT,
PRIMARY KEY (Id, DeviceId));";
        }

        /// <summary>
        /// SELECT of the view model from the main database: all customers, or with single=true the
        /// one given by @Id and @DeviceId. AddressFull is the billing address's DetailAddress.
        /// </summary>
        public static string SqlSelect(bool single)
        {
            return @"SELECT c.Id, c.DeviceId, c.Number, c.Name, c.TaxRegistrationNumber, c.IsActive, c.IsFavorite,
COALESCE(c.SelfBillingIndicator, 0) AS 'SelfBillingIndicator', c.MaxCurrentAccount, c.DiscountPercent,
a.DetailAddress AS 'AddressFull', ct.Name AS 'ContactName', ct.Telephone, ct.MobilePhone, ct.Fax, ct.Email, ct.Website
FROM Customer c
LEFT OUTER JOIN Address a ON a.Id = c.BillingAddressId AND a.DeviceId = c.BillingAddressDeviceId
LEFT OUTER JOIN Contact ct ON ct.Id = c.ContactId AND ct.DeviceId = c.ContactDeviceId"
                + (single ? " WHERE c.Id = @Id AND c.DeviceId = @DeviceId;" : ";");
        }

        /// <summary>
        /// INSERT of one view model into the cache table.
        /// </summary>
        public static string SqlInsert()
        {
            return @"INSERT INTO Customer (Id, DeviceId, Number, Name, TaxRegistrationNumber, IsActive, IsFavorite, SelfBillingIndicator,
MaxCurrentAccount, DiscountPercent, AddressFull, ContactName, Telephone, MobilePhone, Fax, Email, Website)
VALUES (@Id, @DeviceId, @Number, @Name, @TaxRegistrationNumber, @IsActive, @IsFavorite, @SelfBillingIndicator,
@MaxCurrentAccount, @DiscountPercent, @AddressFull, @ContactName, @Telephone, @MobilePhone, @Fax, @Email, @Website);";
        }

        /// <summary>
        /// UPDATE of every cache column but the key (Id, DeviceId).
        /// </summary>
        public static string SqlUpdate()
        {
            return @"UPDATE Customer SET Number = @Number, Name = @Name, TaxRegistrationNumber = @TaxRegistrationNumber, IsActive = @IsActive,
IsFavorite = @IsFavorite, SelfBillingIndicator = @SelfBillingIndicator, MaxCurrentAccount = @MaxCurrentAccount, DiscountPercent = @DiscountPercent,
AddressFull = @AddressFull, ContactName = @ContactName, Telephone = @Telephone, MobilePhone = @MobilePhone, Fax = @Fax, Email = @Email, Website = @Website
WHERE Id = @Id AND DeviceId = @DeviceId;";
        }
    }
}
