/*
 * Label report sections with explicit values 1, 3 and 4. No member has value 2.
 */
namespace EvneZo.Models
{
    public enum LabelReportSettingsType
    {
        ProductIdentification = 1,
        Allergenic = 3,
        Food =4
    }
}
