/*
 * One counted product row in a stock count, converted to and from Product and CSV rows. Rows built
 * by ParseProduct start with zero counted quantity. GetProducts turns rows back into Product
 * objects, optionally repeating each one by its quantity. The IEditableObject members and the
 * CountingQuantity setter mark the row dirty, and EndEdit reports the row through the Edited
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class StockFileCountingProducts : NotifyPropertyChanged, IEditableObject
    {
        int vatid;
        decimal countingQuantity;
        Vat vat;
        string validationMessage;

        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int StockFileCountingId { get; set; }
        public int StockFileCountingDeviceId { get; set; }

        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }

        public string Name { get; set; }
        public string IntCode { get; set; }
        public string Code { get; set; }

        public string MainBarCode { get; set; }

        public decimal? PurchasePrice { get; set; }
        public decimal? AveragePrice { get; set; }
        public decimal UnitPrice { get; set; }

        public int VatId
        {
            get
            {
                return vatid;
            }
            set
            {
                SetProperty(ref vatid, value, nameof(VatId));
            }
        }

        public int CategoryId { get; set; }
        public int CategoryDeviceId { get; set; }

        public string CategoryCode { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// Marks the row dirty on every assignment, including the zero that ParseProduct sets in
        /// its initializer. Because of that, parsed rows start with IsDirty true.
        /// </summary>
        public decimal CountingQuantity
        {
            get { return this.countingQuantity; }
            set
            {
                this.SetProperty(ref countingQuantity, value, nameof(CountingQuantity));
                IsDirty = true;
            }
        }

        public byte[] Image { get; set; }

        public bool IsActive { get; set; }
        public bool IsCreatedFromSupplierFile { get; set; }

        /// <summary>
        /// Excluded from both Newtonsoft and System.Text.Json serialization, like the other ignored
        /// properties below.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool IsDirty { get; set; }

        /// <summary>
        /// A row needs a non-empty Code and Name. The other fields are not checked.
        /// </summary>
        public bool IsValid() => !string.IsNullOrEmpty(Code) && !string.IsNullOrEmpty(Name);

        /// <summary>
        /// Setting a Vat copies its Id into VatId. Setting null leaves the previous VatId in place.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Vat Vat
        {
            get { return this.vat; }
            set
            {
                this.SetProperty(ref vat, value, nameof(Vat));
                if (vat != null)
                {
                    VatId = vat.Id;
                }
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string ValidationMessage
        {
            get { return this.validationMessage; }
            set { this.SetProperty(ref validationMessage, value, nameof(ValidationMessage)); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string Allergenic { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public byte[] AllergenicBlob { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string Ingredients { get; set; }

        /// <summary>
        /// The counted quantity becomes the product's StockQuantity. AveragePrice, IntCode, Image
        /// and the allergen fields are not carried over.
        /// </summary>
        public Product GetProduct()
        {
            return new Product
            {
                Id = ProductId,
                DeviceId = ProductDeviceId,
                Name = Name,
                Code = Code,
                MainBarCode = MainBarCode,
                PurchasePrice = PurchasePrice,
                UnitPrice = UnitPrice,
                VatId = VatId,
                CategoryId = CategoryId,
                CategoryDeviceId = CategoryDeviceId,
                CategoryCode = CategoryCode,
                StockQuantity = CountingQuantity,
                IsActive = IsActive,
                Ingredients = Ingredients
            };
        }

        /// <summary>
        /// Returns null for null or empty input. Otherwise the list starts with ignoreFirstN null
        /// entries, so indexes after that match positions from ignoreFirstN onward.
        /// </summary>
        public static IEnumerable<Product> GetProducts(IEnumerable<StockFileCountingProducts> countingProducts, bool duplicateQuantities, int ignoreFirstN)
        {
            if (countingProducts == null || !countingProducts.Any())
            {
                return null;
            }

            var result = new List<Product>();

            for (int i = 1; i <= ignoreFirstN; i++)
            {
                result.Add(null);
            }

            foreach (var item in countingProducts)
            {
                var prod = item.GetProduct();
                
                result.Add(prod);

                if (duplicateQuantities)
                {
                    //duplicate each product to be imported multiple times into Products table
                    var count = item.CountingQuantity == 0 ? item.Quantity : item.CountingQuantity;
                    for (int dupl = 1; dupl < count; dupl++)
                    {
                        result.Add(prod);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null product. VatId comes from the product. A Vat object is attached
        /// only when vats is non-empty and holds a matching Id; otherwise Vat stays null and VatId
        /// stays unchanged.
        /// </summary>
        public static StockFileCountingProducts ParseProduct(Product product, IEnumerable<Vat> vats = null)
        {
            if (product == null)
            {
                return null;
            }

            var pr = new StockFileCountingProducts()
            {
                ProductId = product.Id,
                ProductDeviceId = product.DeviceId,
                Name = product.Name,
                Code = product.Code,
                MainBarCode = product.MainBarCode,
                PurchasePrice = product.PurchasePrice,
                AveragePrice = product.AveragePrice,
                UnitPrice = product.UnitPrice,
                VatId = product.VatId,
                CategoryId = product.CategoryId,
                CategoryDeviceId = product.CategoryDeviceId,
                CategoryCode = product.CategoryCode,
                Quantity = product.StockQuantity,
                CountingQuantity = decimal.Zero,
                IsActive = product.IsActive,
                Ingredients = product.Ingredients
            };

            if (vats != null && vats.Any())
            {
                pr.Vat = vats.FirstOrDefault(x => x.Id == product.VatId);
            }

            return pr;
        }

        /// <summary>
        /// CSV rows carry only name, codes, prices and quantity. IDs, VAT and category stay at
        /// their defaults.
        /// </summary>
        public static StockFileCountingProducts ParseProduct(CsvColumns product)
        {
            if (product == null)
            {
                return null;
            }

            return new StockFileCountingProducts()
            {
                Name = product.Name,
                Code = product.Code,
                MainBarCode = product.Barcode,
                PurchasePrice = product.PurchasePrice,
                UnitPrice = product.UnitPrice,
                Quantity = product.Quantity,
                CountingQuantity = decimal.Zero
            };
        }

        /// <summary>
        /// Null or empty input returns null, not an empty list. Null items give null rows.
        /// </summary>
        public static IEnumerable<StockFileCountingProducts> ParseProducts(IEnumerable<Product> products, IEnumerable<Vat> vats = null)
        {
            if (products == null || !products.Any())
            {
                return null;
            }

            var result = new List<StockFileCountingProducts>();

            foreach (var item in products)
            {
                result.Add(ParseProduct(item, vats));
            }

            return result;
        }

        public static IEnumerable<StockFileCountingProducts> ParseProducts(IEnumerable<CsvColumns> products)
        {
            if (products == null || !products.Any())
            {
                return null;
            }

            var result = new List<StockFileCountingProducts>();

            foreach (var item in products)
            {
                result.Add(ParseProduct(item));
            }

            return result;
        }

        #region Implementação IEditableObject

        /// <summary>
        /// Called by EndEdit with this row. If no callback is assigned, EndEdit does nothing.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Action<StockFileCountingProducts> Edited { get; set; }

        public void BeginEdit()
        {
            IsDirty = true;
        }

        public void EndEdit()
        {
            Edited?.Invoke(this);
        }

        /// <summary>
        /// Only clears the dirty flag; edited values are not restored.
        /// </summary>
        public void CancelEdit()
        {
            IsDirty = false;
        }
        #endregion
    }
}
