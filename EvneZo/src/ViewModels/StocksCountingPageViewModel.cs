/*
 * View model for a stock-counting page: it loads the products of a counting file, lets the user
 * change counted quantities by hand or from a CSV or XML file, and then saves, prints or
 * integrates them into stock. OnInitAsync sets the search text, active categories and the counting
 * file, then GetProducts fills the Products collection. The save, search-new-products and
 * integrate commands share the IsLoading flag to skip overlapping runs. Each of them calls
 * SaveProductsCounting before doing its own work.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;

using EvneZo.Extensions;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.Models.Stocks.StocksFile;
using EvneZo.MVVM;
using EvneZo.Reports.Entities;
using EvneZo.Resources.Strings;
using EvneZo.Services;

namespace EvneZo.ViewModels
{
	public sealed class StocksCountingPageViewModel : BasePageViewModel
	{
		private string searchProduct;
		private StockFileCounting stockFile;
		private System.Collections.ObjectModel.ObservableCollection<StockFileCountingProducts> products;
		private StockFileCountingProducts selectedProduct;
		private ProductCategories selectedCategory;
		private IEnumerable<ProductCategories> productCategories;
		private bool isLoading;

		#region Constructors

		public StocksCountingPageViewModel()
		{
			FilterCommand = new RelayCommand(OnFilter);
			CancelChangesCommand = new AsyncRelayCommand(OnCancelChanges, CanCancelChanges);
			SaveProductsCommand = new AsyncRelayCommand(OnSaveProducts);
			PrintReportCommand = new RelayCommand(OnPrintReport, CanPrintReport);
			AddCountingQtCommand = new RelayCommand(OnAddCountingQt);
			RemoveCountingQtCommand = new RelayCommand(OnRemoveCountingQt);
			SearchNewProductsCommand = new AsyncRelayCommand(OnSearchNewProducts);
			OpenStockFileCommand = new RelayCommand(OnOpenStockFile);
			IntegrateCommand = new AsyncRelayCommand(OnIntegrate, CanIntegrate);
		}

		#endregion Constructors

		#region Methods

		public override async Task OnInitAsync(object data)
		{
			SearchProduct = "%%";
			ProductCategories = DatabaseRepository.ProductCategoriesGetActive();

			// Any navigation data that is not a StockFileCounting gives a new file. GetProducts
			// then takes the active-products branch unless that file's Id is above zero.
			StockFile = data is StockFileCounting file ? file : new StockFileCounting();
			// DateTime.MinValue marks an unset date. It is replaced with
			// DateTime.Now.EndOfYear(-1).
			if (StockFile.CountingDate == DateTime.MinValue)
			{
				StockFile.CountingDate = DateTime.Now.EndOfYear(-1);
			}

			// The collection must exist before GetProducts, which clears it and adds to it.
			Products = new System.Collections.ObjectModel.ObservableCollection<StockFileCountingProducts>();
			await GetProducts();

			// The CanExecute results of these commands read Products, so they are re-evaluated
			// once loading ends.
			RefreshMenuButtons();
		}

		public override void OnGoBack()
		{
			NotificationService.ClearMessages();
			base.OnGoBack();
		}

		#endregion Methods

		#region Properties

		public string SearchProduct
		{
			get => searchProduct;
			set => SetProperty(ref searchProduct, value);
		}

		public StockFileCounting StockFile
		{
			get => stockFile;
			set => SetProperty(ref stockFile, value);
		}

		public System.Collections.ObjectModel.ObservableCollection<StockFileCountingProducts> Products
		{
			get => products;
			set => SetProperty(ref products, value);
		}

		public StockFileCountingProducts SelectedProduct
		{
			get => selectedProduct;
			set => SetProperty(ref selectedProduct, value);
		}

		public ProductCategories SelectedCategory
		{
			get => selectedCategory;
			set => SetProperty(ref selectedCategory, value);
		}

		public IEnumerable<ProductCategories> ProductCategories
		{
			get => productCategories;
			set => SetProperty(ref productCategories, value);
		}

		public bool IsLoading
		{
			get => isLoading;
			set => SetProperty(ref isLoading, value);
		}

		#endregion Properties

		#region Commands

		public RelayCommand FilterCommand { get; }

		private void OnFilter()
		{
			// Filtering only shows the current search text as an info message. It does not narrow
			// Products.
			NotificationService.ShowInfo(SearchProduct, null, true, "Fechar", null);
		}

		public AsyncRelayCommand CancelChangesCommand { get; set; }

		private bool CanCancelChanges()
		{
			// A null collection gives false, as does a collection with no dirty line.
			return Products?.Any(c => c.IsDirty) == true;
		}

		private async Task OnCancelChanges()
		{
			// Cancelling reloads every line from the database, so all unsaved edits in Products
			// are dropped.
			await GetProducts();
		}

		public AsyncRelayCommand SaveProductsCommand { get; set; }

		private async Task OnSaveProducts()
		{
			// A second click while a save is running is ignored.
			if (IsLoading)
			{
				return;
			}

			IsLoading = true;

			await SaveProductsCounting();

			NotificationService.ClearMessages();
			NotificationService.ShowInfo(AppResources.SaveOk, null, false, "Fechar", null);

			IsLoading = false;
		}

		public ICommand SearchNewProductsCommand { get; }

		private async Task OnSearchNewProducts()
		{
			if (IsLoading)
			{
				return;
			}

			IsLoading = true;

			// Nothing is saved or searched unless the user confirms the message box. The counting
			// is stored first, and then new products are searched against StockFile and added to
			// Products.
			if (MainWindow.ShowMessageBox(AppResources.Counting, AppResources.SearchNewProductsNeedToSaveCounting,
				true, 20, PackIconMaterialKind.InformationOutline, AlertType.Info) == true)
			{
				await SaveProductsCounting();

				IEnumerable<Product> products = await DatabaseRepository.SearchNewProductsForCounting(StockFile);
				Products.AddRange(StockFileCountingProducts.ParseProducts(products, null));

				NotificationService.ClearMessages();
				NotificationService.ShowInfo(AppResources.SaveOk, null, false, "Fechar", null);
			}

			IsLoading = false;
		}

		public ICommand OpenStockFileCommand { get; }

		private void OnOpenStockFile()
		{
			// A null, empty or missing path fails File.Exists, so a cancelled dialog changes
			// nothing.
			string file = FileService.ChooseFile("", "Existências (*.xml,*.csv)|*.xml;*.csv", true);
			if (File.Exists(file))
			{
				// The extension test is case-sensitive, so a name ending in ".CSV" matches neither
				// branch.
				if (file.EndsWith(".csv"))
				{
					string[] lines = File.ReadAllLines(file);
					// Starts at 1 to skip the header row.
					for (int i = 1; i < lines.Length; i++)
					{
						string[] values = StocksFileBase.SplitCsvLine(lines[i]);
						// Needs at least five fields because the code is read from column 1 and
						// the quantity from column 4.
						if (values.Length < 5)
						{
							continue;
						}
						string code = values[1];
						// Strips one pair of surrounding quotes, so a quoted value such as "A12"
						// becomes A12.
						if (code.StartsWith("\"") && code.EndsWith("\""))
						{
							code = code.Substring(1, code.Length - 2);
						}
						StockFileCountingProducts countingProduct = Products.FirstOrDefault(p => p.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
						if (countingProduct != null)
						{
							// A decimal comma becomes a dot before invariant parsing, so "3,5"
							// gives 3.5. A value like "1.234,5" turns into "1.234.5" and fails,
							// which leaves the quantity unchanged without a message.
							if (decimal.TryParse(values[4].Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal qt))
							{
								countingProduct.CountingQuantity = qt;
							}
						}
						else
						{
							// Each unmatched code raises its own error notification, and the
							// remaining rows are still processed.
							NotificationService.ShowError($"{code} não foi encontrado", null, false, "Fechar", null);
						}
					}
				}
				else if (file.EndsWith(".xml"))
				{
					// The file is first read as a V1 stock file. If that returns null, it is read
					// as V2, and only when both fail is an error shown.
					Models.Stocks.StocksFile.V1.StockFile stockFile1 = FileService.DeserializeXml<Models.Stocks.StocksFile.V1.StockFile>(file, Encoding.UTF8);
					if (stockFile1 != null)
					{
						for (int i = 0; i < stockFile1.Stock.Length; i++)
						{
							// Codes are matched case-insensitively, and the file's
							// ClosingStockQuantity becomes the counted quantity.
							StockFileCountingProducts countingProduct = Products.FirstOrDefault(p => p.Code.Equals(stockFile1.Stock[i].ProductCode, StringComparison.OrdinalIgnoreCase));
							if (countingProduct != null)
							{
								countingProduct.CountingQuantity = stockFile1.Stock[i].ClosingStockQuantity;
							}
							else
							{
								NotificationService.ShowError($"{stockFile1.Stock[i].ProductCode} não foi encontrado", null, false, "Fechar", null);
							}
						}
					}
					else
					{
						Models.Stocks.StocksFile.V2.StockFile stockFile2 = FileService.DeserializeXml<Models.Stocks.StocksFile.V2.StockFile>(file, Encoding.UTF8);
						if (stockFile2 != null)
						{
							for (int i = 0; i < stockFile2.Stock.Length; i++)
							{
								StockFileCountingProducts countingProduct = Products.FirstOrDefault(p => p.Code.Equals(stockFile2.Stock[i].ProductCode, StringComparison.OrdinalIgnoreCase));
								if (countingProduct != null)
								{
									countingProduct.CountingQuantity = stockFile2.Stock[i].ClosingStockQuantity;
								}
								else
								{
									NotificationService.ShowError($"{stockFile2.Stock[i].ProductCode} não foi encontrado", null, false, "Fechar", null);
								}
							}
						}
						else
						{
							NotificationService.ShowError("Não foi possível abrir o ficheiro de existências", null, false, "Fechar", null);
						}
					}
				}
			}
		}

		public AsyncRelayCommand IntegrateCommand { get; set; }

		private bool CanIntegrate()
		{
			// Integration is offered only when at least one line's counted quantity differs from
			// its recorded Quantity.
			return Products?.Any(c => c.Quantity != c.CountingQuantity) == true;
		}

		private async Task OnIntegrate()
		{
			if (IsLoading)
			{
				return;
			}

			IsLoading = true;

			// The counting is saved before the confirmation, so it stays stored even if the user
			// declines to integrate.
			await SaveProductsCounting();

			if (MainWindow.ShowMessageBox(AppResources.Stock, string.Format(AppResources.IntegrateStockCounting, StockFile.CountingDate),
				true, 20, PackIconMaterialKind.InformationOutline, AlertType.Info) == true)
			{
				// On success the page moves to the stocks manager. On failure a warning is shown
				// and the user stays on this page.
				if (await DatabaseRepository.UpdateStocksFromCountingAsync(StockFile))
				{
					NotificationService.ShowInfo(AppResources.UpdateOk, null, false, "Fechar", null);
					Navigate(new StocksManagerPageViewModel());
				}
				else
				{
					NotificationService.ShowWarning(AppResources.CannotSave, null, false, "Fechar", null);
				}
			}

			IsLoading = false;
		}

		public RelayCommand PrintReportCommand { get; }

		private bool CanPrintReport()
		{
			return Products?.Any() == true;
		}

		private void OnPrintReport()
		{
			// No report is printed when there are no categories. Products whose CategoryCode
			// matches no category are also left out of the lines.
			if (ProductCategories != null && ProductCategories.Any())
			{
				List<StockCategories> categories = new List<StockCategories>();
				foreach (var item in ProductCategories)
				{
					categories.Add(new StockCategories
					{
						Id = item.Id,
						Code = item.Code
					});
				}

				List<StockLines> lines = new List<StockLines>();
				if (Products != null && Products.Any())
				{
					foreach (StockFileCountingProducts item in Products)
					{
						ProductCategories category = ProductCategories.FirstOrDefault(c => c.Code == item.CategoryCode);
						if (category != null)
						{
							// The value is the counted quantity times the purchase price, with a
							// missing price taken as 0. For example, 4 units at 2.50 give 10.00.
							lines.Add(new StockLines
							{
								CategoryCode = category.Code,
								Code = item.Code,
								Name = item.Name,
								Quantity = item.CountingQuantity,
								PurchasePrice = item.PurchasePrice,
								Value = item.CountingQuantity * item.PurchasePrice.GetValueOrDefault(0)
							});
						}
					}
				}

				StockHeader header = new StockHeader
				{
					Header = "Contagem de stock",
					SubHeader = $"Listagem de produtos {StockFile.CountingDate:yyyy-MM-dd}",
					Products = lines.ToArray()
				};
				PrintingService.PrintStocksProductsReport(new[] { header });
			}
		}

		public ICommand AddCountingQtCommand { get; }

		private void OnAddCountingQt()
		{
			if (SelectedProduct != null)
			{
				// Adds one unit to the counted quantity of the selected line.
				SelectedProduct.CountingQuantity++;
			}

			// Cancel's CanExecute depends on lines being dirty, so it is re-checked after each
			// change.
			CancelChangesCommand.NotifyCanExecuteChanged();
		}

		public ICommand RemoveCountingQtCommand { get; }

		private void OnRemoveCountingQt()
		{
			// A quantity is decremented only if the result stays at zero or above. 3 becomes 2,
			// while 0.5 stays 0.5 because 0.5 - 1 is negative.
			if (SelectedProduct != null && SelectedProduct.CountingQuantity - 1M >= 0)
			{
				SelectedProduct.CountingQuantity--;
			}

			CancelChangesCommand.NotifyCanExecuteChanged();
		}

		#endregion Commands

		#region Private methods

		private void RefreshMenuButtons()
		{
			CancelChangesCommand.NotifyCanExecuteChanged();
			SaveProductsCommand.NotifyCanExecuteChanged();
			PrintReportCommand.NotifyCanExecuteChanged();
			IntegrateCommand.NotifyCanExecuteChanged();
		}

		private async Task GetProducts()
		{
			Products.Clear();
			// A stored file, one with Id above zero, loads its saved lines by Id and DeviceId.
			// Otherwise every product active for counting is parsed into fresh counting lines.
			if (StockFile != null && StockFile.Id > 0)
			{
				Products.AddRange(await DatabaseRepository.GetStockCountingProductsAsync(StockFile.Id, StockFile.DeviceId));
			}
			else
			{
				Products.AddRange(StockFileCountingProducts.ParseProducts(await DatabaseRepository.GetProductsActiveForStockCountingAsync(), null));
			}
		}

		private async Task SaveProductsCounting()
		{
			// The file header is written first. Lines whose StockFileCountingId is 0 are then
			// given the file's Id and DeviceId, and the whole collection is saved.
			await DatabaseRepository.UpdateSupplierStockFileCountingAsync(StockFile);

			foreach (StockFileCountingProducts item in Products.Where(p => p.StockFileCountingId == 0))
			{
				item.StockFileCountingId = StockFile.Id;
				item.StockFileCountingDeviceId = StockFile.DeviceId;
			}
			await DatabaseRepository.UpdateSupplierStockFileCountingProductsAsync(Products);
		}

		#endregion Private methods
	}
}
