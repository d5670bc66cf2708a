namespace EvneZo.Models
{
    /// <summary>
    /// Product.TypeId values that decide whether goods travel with a transport document. The values
    /// are those the SAF-T export maps: 1 to P (goods) and 3 to O (other, such as fixed assets).
    /// </summary>
    public enum ProductType
    {
        Article = 1,
        AssetsFixed = 3,
    }
}
