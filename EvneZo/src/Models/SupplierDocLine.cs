/*
 * Supplier document line that a data grid can edit. Quantity, UnitPrice and Discount feed the
 * computed Total, and each change also announces Total. Setting Vat, Category or StockMovementType
 * copies their codes and ids into flat fields, which GetProduct turns into a new Product, and
 * GetProducts expands many lines into a product list. IEditableObject calls toggle IsDirty and
 * report finished edits through Edited, and equality uses Id/DeviceId once a line has an Id,
 * otherwise RowId.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class SupplierDocLine : MVVM.NotifyPropertyChanged, IEditableObject
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int DocumentId { get; set; }
        public int DocumentDeviceId { get; set; }
        decimal quantity;
        /// <summary>
        /// Total has no backing field, so Quantity, UnitPrice and Discount each raise a Total
        /// notification after their own.
        /// </summary>
        public decimal Quantity { get { return quantity; } set { SetProperty(ref quantity, value); OnPropertyChanged(nameof(Total)); } }
        public string VatCode { get; set; }
        decimal unitPrice;
        public decimal UnitPrice { get { return unitPrice; } set { SetProperty(ref unitPrice, value); OnPropertyChanged(nameof(Total)); } }
        decimal sellingPrice;
        public decimal SellingPrice { get { return sellingPrice; } set { SetProperty(ref sellingPrice, value); } }
        decimal discount;
        public decimal Discount { get { return discount; } set { SetProperty(ref discount, value); OnPropertyChanged(nameof(Total)); } }
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        string productName;
        public string ProductName { get { return productName; } set { SetProperty(ref productName, value); } }
        string productCode;
        public string ProductCode { get { return productCode; } set { SetProperty(ref productCode, value); } }
        string productBarcode;
        public string ProductBarcode { get { return productBarcode; } set { SetProperty(ref productBarcode, value); } }
        public string ProductSerialNumber { get; set; }
        public string CategoryCode { get; set; }
        public int CategoryId { get; set; }
        public int CategoryDeviceId { get; set; }
        public string ImageUrl { get; set; }
        int lineStockMovementType;
        /// <summary>
        /// Setting this number does not update StockMovementType; only the StockMovementType setter
        /// syncs the two.
        /// </summary>
        public int LineStockMovementType
        {
            get { return lineStockMovementType; }
            set
            {
                SetProperty(ref lineStockMovementType, value);
            }
        }
        LineStockMovementType stockMovementType;
        public LineStockMovementType StockMovementType
        {
            get
            {
                return stockMovementType;
            }
            set
            {
                SetProperty(ref stockMovementType, value);
                // Writes the backing field directly, so the Id is copied without a
                // LineStockMovementType notification; a null object resets the number to 0.
                if (stockMovementType != null)
                {
                    lineStockMovementType = stockMovementType.Id;
                }
                else
                {
                    lineStockMovementType = 0;
                }
            }
        }
        /// <summary>
        /// Discount is a percentage: Quantity 4, UnitPrice 2.50 and Discount 10 give 4 × 2.50 ×
        /// 0.90 = 9.00, then AccountRounding.Round applies DecimalPlaces. Both JSON serializers
        /// skip it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal Total => AccountRounding.Round(Quantity * UnitPrice * (1 - Discount * 0.01M), this.DecimalPlaces);

        /// <summary>
        /// Stays 0 until set, and that 0 is what the Total rounding receives.
        /// </summary>
        public int DecimalPlaces { get; set; }
        string validationMessage;
        public string ValidationMessage { get { return validationMessage; } set { SetProperty(ref validationMessage, value); } }
        Vat vat;
        /// <summary>
        /// VatCode follows the Vat's Code, so a null Vat also clears VatCode.
        /// </summary>
        public Vat Vat { get { return vat; } set { SetProperty(ref vat, value); VatCode = vat?.Code; } }

        ProductCategories category;
        public ProductCategories Category
        {
            get
            {
                return category;
            }
            set
            {
                SetProperty(ref category, value);
                // A null category leaves CategoryCode, CategoryId and CategoryDeviceId at their
                // previous values.
                if (category != null)
                {
                    CategoryCode = category.Code;
                    CategoryId = category.Id;
                    CategoryDeviceId = category.DeviceId;
                }
            }
        }

        /// <summary>
        /// Invoked by EndEdit with this line; both JSON serializers skip it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Action<SupplierDocLine> Edited { get; set; }
        /// <summary>
        /// A fresh Guid per instance identifies lines that have no Id yet; Equals and GetHashCode
        /// fall back to it.
        /// </summary>
        public Guid RowId { get; set; } = Guid.NewGuid();
        public bool IsDirty { get; set; }
        /// <summary>
        /// BeginEdit and CancelEdit only set or clear IsDirty; CancelEdit restores no earlier
        /// values, and EndEdit leaves IsDirty unchanged.
        /// </summary>
        public void BeginEdit()
        {
            this.IsDirty = true;
        }
        public void EndEdit()
        {
            Edited?.Invoke(this);
        }

        public void CancelEdit()
        {
            this.IsDirty = false;
        }

        /// <summary>
        /// Builds a product with zero Id, DeviceId and OrganizationId.
        /// </summary>
        public Product GetProduct()
        {
            return GetProduct(0, 0, 0);
        }
        /// <summary>
        /// The prices cross over: the line's UnitPrice becomes PurchasePrice, SellingPrice becomes
        /// the product's UnitPrice, and Quantity becomes StockQuantity.
        /// </summary>
        public Product GetProduct(int id, int deviceId, int organizaionId)
        {
            var product = new Product()
            {
                Id = id,
                DeviceId = deviceId,
                OrganizationId = organizaionId,
                Name = this.ProductName,
                Code = this.ProductCode,
                MainBarCode = this.ProductBarcode,
                PurchasePrice = this.UnitPrice,
                UnitPrice = this.SellingPrice,
                VatId = this.Vat?.Id ?? 0,
                VatCode = this.VatCode,
                CategoryId = this.CategoryId,
                CategoryDeviceId = this.CategoryDeviceId,
                CategoryCode = this.CategoryCode,
                StockQuantity = this.Quantity,
                IsActive = true
            };

            // Maps 0 to null, 1 and 2 to false and 3 to true; any other value leaves ChangeStock
            // as Product's initializer left it.
            if (this.LineStockMovementType == 0)
                product.ChangeStock = null;
            else if (this.LineStockMovementType == 1)
                product.ChangeStock = false;
            else if (this.LineStockMovementType == 2)
                product.ChangeStock = false;
            else if (this.LineStockMovementType == 3)
                product.ChangeStock = true;
            return product;
        }

        /// <summary>
        /// Returns null, not an empty list, for null or empty input. ignoreFirstN prepends that
        /// many nulls. With duplicateQuantities, each product is added ceiling(Quantity) times, at
        /// least once: Quantity 3 or 2.5 adds it 3 times, and 0 adds it once. Repeats are the same
        /// Product instance.
        /// </summary>
        public static IEnumerable<Product> GetProducts(IEnumerable<SupplierDocLine> countingProducts, bool duplicateQuantities, int ignoreFirstN)
        {
            if (countingProducts == null || countingProducts.Any() == false)
                return null;

            var products = new System.Collections.Generic.List<Product>();

            for (var i = 1; i <= ignoreFirstN; i++)
            {
                products.Add(null);
            }

            foreach (var countingProduct in countingProducts)
            {
                var product = countingProduct.GetProduct();
                products.Add(product);

                if (duplicateQuantities)
                {
                    for (var i = 1; i < countingProduct.Quantity; i++)
                    {
                        products.Add(product);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// When other has a positive Id, lines match on Id and DeviceId; otherwise they match on
        /// RowId, so two unsaved lines are equal only if they share a RowId.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj is SupplierDocLine)
            {
                var other = obj as SupplierDocLine;
                if (other.Id > 0)
                {
                    return other.Id == this.Id && other.DeviceId == this.DeviceId;
                }
                return other.RowId == this.RowId;
            }
            return false;
        }

        /// <summary>
        /// Uses the same split on this line's Id, so giving a line an Id after it is in a HashSet
        /// or dictionary changes its hash and it can no longer be found there.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.Id > 0)
                return this.Id.GetHashCode() + this.DeviceId.GetHashCode();
            return this.RowId.GetHashCode();
        }
    }
}
