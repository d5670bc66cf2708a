namespace EvneZo.Models
{
    /// <summary>
    /// Contact row (table Contact) shared by customers, suppliers and the organisation.
    /// </summary>
    public sealed class Contact
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Name { get; set; }
        public string Telephone { get; set; }
        public string MobilePhone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }

        /// <summary>
        /// INSERT of every column, with parameters named after the properties.
        /// </summary>
        public static string SqlInsert()
        {
            return @"INSERT INTO Contact (Id, DeviceId, Name, Telephone, MobilePhone, Fax, Email, Website)
VALUES (@Id, @DeviceId, @Name, @Telephone, @MobilePhone, @Fax, @Email, @Website);";
        }

        /// <summary>
        /// UPDATE of every column but the key (Id, DeviceId).
        /// </summary>
        public static string SqlUpdate()
        {
            return @"UPDATE Contact SET Name = @Name, Telephone = @Telephone, MobilePhone = @MobilePhone, Fax = @Fax, Email = @Email, Website = @Website
WHERE Id = @Id AND DeviceId = @DeviceId;";
        }
    }
}
