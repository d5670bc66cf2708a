/*
 * Pairs a preparation center id with its name.
 */
namespace EvneZo.Models
{
    public sealed class PreparationCenter
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
