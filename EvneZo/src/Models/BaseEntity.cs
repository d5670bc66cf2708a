namespace EvneZo.Models
{
    /// <summary>
    /// Base de todas as entidades
    /// </summary>
    public class BaseEntity
    {
        /// <summary>
        /// Records are keyed by the pair Id and DeviceId, not by Id alone.
        /// </summary>
        public int Id { get; set; }
        public int DeviceId { get; set; }
    }
}
