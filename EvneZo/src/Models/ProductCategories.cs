using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// A product category (table ProductCategories). Its stock and document settings apply to the
    /// products that do not set their own. Name1/Name2 are the two lines of its POS button.
    /// </summary>
    public sealed class ProductCategories : NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public bool ChangeStock { get; set; }
        public bool IsPosVisible { get; set; }
        public bool BlockOtherCategories { get; set; }
        public int? DocumentTypeId { get; set; }
        public int TypeId { get; set; }
        public int? StockTypeId { get; set; }
        public StockCalcType? StockCalcType { get; set; }
        public StocksCategories StockCategory { get; set; }
        public StocksMovementsCategories StockMovmentsCategory { get; set; }
        public string Color { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
        public int OrderPOS { get; set; }
        public int FontSize { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public bool MarkToUpdate { get; set; }
    }
}
