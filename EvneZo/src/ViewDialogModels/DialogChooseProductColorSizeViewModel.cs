using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Grid of every colour and size combination of one product, where the user types the
    /// quantity (and may change the price) of each. After a confirmed close ProductColorSizes holds
    /// all combinations; after a cancel it is null.
    /// </summary>
    public sealed partial class DialogChooseProductColorSizeViewModel : BaseDialogViewModel
    {
        [ObservableProperty] private string productCode;
        [ObservableProperty] private string productName;
        [ObservableProperty] private ObservableCollection<ProductColorSize> items;

        public IList<ProductColorSize> ProductColorSizes { get; private set; }

        /// <summary>
        /// Loads the product's combinations; quantities and prices already in the document (same
        /// colour and size) are carried over.
        /// </summary>
        public void Init(int productId, int productDeviceId, string productCode, string productName, IEnumerable<ProductColorSize> existingProductColorSizes)
        {
            ProductCode = productCode;
            ProductName = productName;
            ProductColorSizes = null;
            var list = DatabaseRepository.ProductsColorSizeGet(productId, productDeviceId)?.ToList() ?? new List<ProductColorSize>();
            if (existingProductColorSizes != null)
            {
                foreach (var item in list)
                {
                    var existing = existingProductColorSizes.FirstOrDefault(e =>
                        e.ColorId == item.ColorId && e.ColorDeviceId == item.ColorDeviceId &&
                        e.SizeId == item.SizeId && e.SizeDeviceId == item.SizeDeviceId);
                    if (existing != null)
                    {
                        item.Quantity = existing.Quantity;
                        item.Price = existing.Price;
                    }
                }
            }
            Items = new ObservableCollection<ProductColorSize>(list);
        }

        protected override Task OnSaveDialogAsync()
        {
            ProductColorSizes = Items?.ToList();
            return base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            ProductColorSizes = null;
            base.OnCancelDialog();
        }
    }
}
