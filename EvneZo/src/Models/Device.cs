namespace EvneZo.Models
{
    /// <summary>
    /// A device of the organisation (table Device); LocalServerPwd is the password of its local
    /// sync service.
    /// </summary>
    public sealed class Device
    {
        public int Id { get; set; }
        /// <summary>
        /// The same key as Id: a device row describes the device with that id.
        /// </summary>
        public int DeviceId => Id;
        public string Name { get; set; }
        public bool TablesApp { get; set; }
        public string LocalServerPwd { get; set; }
    }
}
