/*
 * Plain holder pairing an identifier and code with SQL text.
 */
namespace EvneZo.Models
{
    public sealed class SqlComand
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Sql { get; set; }
    }
}
