/*
 * Carries a product row together with the related objects loaded beside it and a few fields used
 * only on screen. It inherits NotifyPropertyChanged, but only StockQuantity, StockInfo and
 * ValidationMessage go through SetProperty. Every other member is an auto-property that raises no
 * change notice, so a view bound to, for instance, UnitPrice does not refresh when that property
 * is assigned. References to other rows come as Id/DeviceId pairs, some with a code and a loaded
 * object beside them.
 */
using System;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// A product or service (table Product). PurchasePrice, PVP2..PVP6 are the alternative price
    /// tiers (see ProductPrice); ComposedStock and FeatureAddOn hold JSON. Category, SubCategory,
    /// Vat, MeasureUnit, TaxExemption and the stock categories are loaded beside the row; StockInfo,
    /// IsDirty, Edited and ValidationMessage are screen state.
    /// </summary>
    public sealed class Product : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the three notifying properties; writing a field directly skips
        /// SetProperty, so always assign through the property.
        /// </summary>
        decimal stockQuantity;
        string stockInfo;
        string validationMessage;

        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string POSName { get; set; }
        public string Description { get; set; }
        public string SupplierCode { get; set; }
        public string MainBarCode { get; set; }
        public int? BarcodeTypeId { get; set; }
        public int? TypeId { get; set; }
        public string ProductClass { get; set; }
        public int CategoryId { get; set; }
        public int CategoryDeviceId { get; set; }
        public string CategoryCode { get; set; }
        public ProductCategories Category { get; set; }
        public SubCategories SubCategory { get; set; }
        public int? MeasureUnitId { get; set; }
        public int? MeasureUnitDeviceId { get; set; }
        public string MeasureUnitCode { get; set; }
        public MeasureUnit MeasureUnit { get; set; }
        public int QuantityDecimalPlaces { get; set; }
        public int VatId { get; set; }
        public Vat Vat { get; set; }
        public string VatCode { get; set; }
        /// <summary>
        /// Stored beside VatId, VatCode and the loaded Vat; nothing here keeps them in step, so
        /// changing one leaves the others as they were.
        /// </summary>
        public decimal VatPercentage { get; set; }
        public int? TaxExemptionId { get; set; }
        public TaxExemption TaxExemption { get; set; }
        /// <summary>
        /// UnitPrice always has a value, while PurchasePrice, AveragePrice and PVP2..PVP6 are
        /// nullable and read as null when a tier has no price.
        /// </summary>
        public decimal UnitPrice { get; set; }
        public decimal? PurchasePrice { get; set; }
        public decimal? AveragePrice { get; set; }
        public decimal? PVP2 { get; set; }
        public decimal? PVP3 { get; set; }
        public decimal? PVP4 { get; set; }
        public decimal? PVP5 { get; set; }
        public decimal? PVP6 { get; set; }
        public decimal? QuantityToBill { get; set; }
        public decimal InitialQuantity { get; set; }
        public decimal StockQuantity { get { return stockQuantity; } set { SetProperty(ref stockQuantity, value); } }
        public decimal? MinStockQuantity { get; set; }
        public bool? ChangeStock { get; set; }
        public int? StockTypeId { get; set; }
        /// <summary>
        /// Non-nullable here, unlike ProductCategories.StockCalcType, so an unset value reads as
        /// the enum's default member rather than null.
        /// </summary>
        public StockCalcType StockCalcType { get; set; }
        public StocksCategories StockCategory { get; set; }
        public StocksMovementsCategories StockMovementCategory { get; set; }
        public string ComposedStock { get; set; }
        public BatchType? BatchTypeId { get; set; }
        public bool IsActive { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsPosVisible { get; set; }
        public bool IsAdjustment { get; set; }
        public bool HaveSerialNumber { get; set; }
        public string LabelReport { get; set; }
        public string Ingredients { get; set; }
        public string Allergenic { get; set; }
        /// <summary>
        /// The Allergenic text and the AllergenicBlob bytes are separate fields; nothing here keeps
        /// them linked.
        /// </summary>
        public byte[] AllergenicBlob { get; set; }
        public string FeatureAddOn { get; set; }
        public int? PreparationAreaId { get; set; }
        public int? PreparationAreaDeviceId { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
        public int OrderPOS { get; set; }
        public int FontSize { get; set; }
        public int PriceFontSize { get; set; }
        public string Color { get; set; }
        public bool HideProductCode { get; set; }
        public bool PrintToKitchen { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public bool MarkToUpdate { get; set; }
        public string StockInfo { get { return stockInfo; } set { SetProperty(ref stockInfo, value); } }
        /// <summary>
        /// Nothing in this class sets IsDirty, so assigning other properties leaves it unchanged.
        /// </summary>
        public bool IsDirty { get; set; }
        /// <summary>
        /// A callback that takes the product; this class never invokes it.
        /// </summary>
        public Action<Product> Edited { get; set; }
        public string ValidationMessage { get { return validationMessage; } set { SetProperty(ref validationMessage, value); } }
    }
}
