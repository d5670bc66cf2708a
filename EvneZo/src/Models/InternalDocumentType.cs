/*
 * Internal document codes with explicit values 1 to 5.
 */
namespace EvneZo.Models
{
    public enum InternalDocumentType
    {
        DI = 1,
        SS = 2,
        RC = 3,
        AV =4,
        NC = 5,
    }
}
