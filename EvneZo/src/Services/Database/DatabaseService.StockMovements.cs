/*
 * Maintains per-product stock movement records and the stock figures derived from them.
 * AddStockMovementByBillingDocument runs in the background after a stock-changing document, but
 * only for the InitialAnual license. It turns each qualifying line, or each parent listed in a
 * composed product's definition, into an in or out movement, and SaveStockMovements then writes
 * the movements and sets product stock. ResetStockMovement rebuilds a product's document-derived
 * movements since its last type 3 movement. UpdateProductStock then recomputes running balances
 * and the product's stock, price and average price by chaining GetProductStockCalcType,
 * GetProductStockMovements, GetProductInitialStock and CalculateProductAveragePrice on one shared
 * connection and transaction.
 */
using Dapper;
using EvneZo.AT;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.SAFE.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
	public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
	{
		#region Métodos privados auxiliares

		/// <summary>
		/// Rebuilds the document-derived movements of the product identified by id and deviceId,
		/// booking them under the product whose Code equals parentCode, or under the product itself
		/// if no such code exists. Returns false only when the product is not found; other failures
		/// surface as a faulted task with the transaction left uncommitted.
		/// </summary>
		public Task<bool> ResetStockMovement(int id, int deviceId, string parentCode, decimal quantity)
		{
			return Task.Run(() =>
			{
				using var connection = InitConnection(true);
				if (connection.State == System.Data.ConnectionState.Closed)
					connection.Open();
				var product = connection.QueryFirstOrDefault<Product>("SELECT * FROM Product WHERE Id=@Id AND DeviceId=@DeviceId;",
					new BaseEntity { Id = id, DeviceId = deviceId });
				// The parent is looked up by code alone, without a device filter.
				var parent = connection.QueryFirstOrDefault<Product>("SELECT * FROM Product WHERE Code=@parentCode;", new { parentCode });
				if (product == null)
					return false;
				if (parent == null)
					parent = product;
				// Movements of type 3 mark the point from which rebuilding starts; without one,
				// everything since 2000-01-01 is rebuilt.
				var closingMovement = connection.QueryFirstOrDefault<ProductStockMovement>(@"SELECT * FROM ProductStockMovement 
WHERE ProductId=@Id AND ProductDeviceId=@DeviceId AND MovementType=@closingMovement 
ORDER BY Date DESC LIMIT 1;",
					new { parent.Id, parent.DeviceId, closingMovement = 3 });
				var startDate = new DateTime(2000,1,1);
				if (closingMovement != null)
					startDate = closingMovement.Date;
				using var transaction = connection.BeginTransaction();
				string query = null;
				// Only movements created from documents (BillingDocumentId>0) are removed, so
				// other movements survive. This cut filters on SystemDate, while the reload below
				// filters on DocumentDate.
				connection.Execute(@"DELETE FROM ProductStockMovement 
WHERE ProductId=@Id AND ProductDeviceId=@DeviceId AND SystemDate >= @startDate AND BillingDocumentId>0;", new { parent.Id, parent.DeviceId, startDate }, transaction);
				// Movements are rebuilt from active documents (Status=1, TypeId up to 5) of the
				// product, each line quantity multiplied by the quantity argument, e.g. a line of
				// 2 with quantity 6 gives 12. Type 5 documents map to movement type 1 and the rest
				// to 2; the stock columns start at 0 and are filled in by UpdateProductStock.
				var movements = connection.Query<ProductStockMovement>(@"SELECT l.ProductId, l.ProductDeviceId, l.ProductCode, h.DocumentDate AS 'Date', h.SystemEntryDate AS 'SystemDate',
l.Quantity * @quantity AS 'Quantity', 0 AS 'StartStock', 0 AS 'Stock', l.UnitPrice AS 'SellingPrice', 
h.Id AS 'BillingDocumentId', h.DeviceId AS 'BillingDocumentDeviceId', l.Id AS 'BillingDocLineId', l.DeviceId AS 'BillingDocLineDeviceId',
CONCAT(t.Code, ' ', bn.Code, '/', h.Number) AS 'BillingDocCode', h.CreatorUserId AS 'UserId',
CASE WHEN h.TypeId=5 THEN 1 ELSE 2 END AS 'MovementType', CURRENT_TIMESTAMP AS 'LastUpdate', 1 AS 'MarkToUpdate' 
FROM DocumentLine l INNER JOIN DocumentHeader h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId 
INNER JOIN BillingNumber bn ON bn.Id=h.BillingNumberId 
INNER JOIN BillingDocumentType t ON t.Id=h.TypeId 
WHERE h.DocumentDate >= @startDate AND l.ProductId=@Id AND l.ProductDeviceId=@DeviceId 
AND h.Status=1 AND h.TypeId <= 5;", new { product.Id, product.DeviceId, startDate, quantity }, transaction);
				if (movements != null && movements.Any())
				{
					query = @"INSERT INTO ProductStockMovement 
(Id,DeviceId,BillingDocCode,BillingDocumentDeviceId,BillingDocumentId,Date,ProductCode,ProductId,ProductDeviceId,Quantity,SellingPrice,StartStock,Stock,UserId,MovementType) VALUES 
(@Id,@DeviceId,@BillingDocCode,@BillingDocumentDeviceId,@BillingDocumentId,@Date,@ProductCode,@ProductId,@ProductDeviceId,@Quantity,@SellingPrice,@StartStock,@Stock,@UserId,@MovementType);";
					int deviceIdD = GetDeviceId();
					// Ids are assigned sequentially, starting at the value GetNextTableId returns,
					// inside the same transaction.
					int nextIdD = GetNextTableId(connection, deviceIdD, "ProductStockMovement", transaction);
					foreach (var movement in movements)
					{
						movement.Id = nextIdD++;
						movement.DeviceId = deviceIdD;
						// Rows are rebooked on the parent so that the product's document lines
						// count against the parent's stock.
						movement.ProductId = parent.Id;
						movement.ProductDeviceId = parent.DeviceId;
						movement.ProductCode = parent.Code;
					}
					connection.Execute(query, movements, transaction);
				}
				// Recalculates balances over the parent's movements before commit, so the deletes,
				// inserts and updated totals land together.
				UpdateProductStock(parent.Id, parent.DeviceId, parent.UnitPrice, true, connection, transaction);
				transaction.Commit();
				return true;
			});
		}

		/// <summary>
		/// Walks the product's movements up to now in date order. When refreshMovements is set, it
		/// rewrites StartStock and Stock as a running balance. It then stores the last movement's
		/// Stock and purchase price, plus the average price, on the product. A null sellingPrice or
		/// purchase price keeps the product's existing value.
		/// </summary>
		private void UpdateProductStock(int productId, int productDeviceId, decimal? sellingPrice, bool refreshMovements, DbConnection connection, DbTransaction transaction)
		{
			var stockCalcType = GetProductStockCalcType(productId, productDeviceId, connection, transaction);
			// Passing null for the calc type makes GetProductStockMovements use its plain
			// date-ordered query.
			var movements = GetProductStockMovements(productId, productDeviceId, DateTime.Now, null, connection, transaction);
			if (refreshMovements && (movements != null && movements.Any()))
			{
				var firstMovement = movements.First();
				// The running balance starts from the stock recorded just before the first
				// movement.
				decimal availableStock = GetProductInitialStock(productId, productDeviceId, firstMovement.Date, connection, transaction);
				var movementsToUpdate = new List<ProductStockMovement>();
				foreach (var movement in movements)
				{					
					// A counting movement resets the balance to its recorded Stock and is not
					// rewritten. E.g. from 10, In 5 gives 10→15, Out 3 gives 15→12, and a count of
					// 20 then makes the next movement start from 20.
					if (movement.MovementType == StockMovementType.Counting)
					{
						availableStock = movement.Stock;
						continue;
					}
					movement.StartStock = availableStock;
					if (movement.MovementType == StockMovementType.In)
						availableStock += movement.Quantity;
					else if (movement.MovementType == StockMovementType.Out)
						availableStock -= movement.Quantity;
					movement.Stock = availableStock;
					movementsToUpdate.Add(movement);
				}
				connection.Execute(@"UPDATE ProductStockMovement SET StartStock=@StartStock, Stock=@Stock WHERE Id=@Id AND DeviceId=@DeviceId;", movementsToUpdate, transaction);
			}
			// CalculateProductAveragePrice overwrites Quantity on these in-memory movements; only
			// Stock and PurchasePrice of the last one are read afterwards.
			decimal averagePrice = CalculateProductAveragePrice(movements, stockCalcType);
			var closingMovement = movements.LastOrDefault();
			if (closingMovement != null)
				connection.Execute(@"UPDATE Product SET 
UnitPrice=COALESCE(@sellingPrice,UnitPrice),StockQuantity=@Stock,PurchasePrice=COALESCE(@PurchasePrice,PurchasePrice),AveragePrice=@averagePrice,
LastUpdateDate=CURRENT_TIMESTAMP 
WHERE Id=@productId AND DeviceId=@productDeviceId;", new { productId, productDeviceId, sellingPrice, closingMovement.Stock, closingMovement.PurchasePrice, averagePrice }, transaction);
		}

		private StockCalcType GetProductStockCalcType(int productId, int productDeviceId, DbConnection connection, DbTransaction transaction)
		{
			// The product's own setting wins over its category's, with 3 used when both are null.
			// With no matching row, for instance a product without a category row because of the
			// inner join, the query yields 0.
			var calcTypeResult = connection.QueryFirstOrDefault<int>(@"SELECT COALESCE(p.StockCalcType, c.StockCalcType, 3) 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId 
WHERE p.Id=@Id AND p.DeviceId=@DeviceId;", new BaseEntity { Id = productId, DeviceId = productDeviceId }, transaction);
			// Enum.TryParse accepts any numeric string, so the value becomes a StockCalcType even
			// if it is undefined; a failed parse leaves the enum's zero value.
			Enum.TryParse(calcTypeResult.ToString(CultureInfo.CurrentCulture), true, out StockCalcType stockCalcType);
			return stockCalcType;
		}

		private IEnumerable<ProductStockMovement> GetProductStockMovements(int productId, int productDeviceId, DateTime untilDate, StockCalcType? stockCalcType, DbConnection connection, DbTransaction transaction)
		{
			// With no matching row, QueryFirstOrDefault<DateTime> returns DateTime.MinValue, so
			// that lower bound filters nothing.
			var lastClosingYearMovement = connection.QueryFirstOrDefault<DateTime>(@"SELECT Date 
FROM ProductStockMovement 
WHERE MovementType = @Counting 
    AND ProductId=@productId AND ProductDeviceId=@productDeviceId 
ORDER BY Date DESC LIMIT 1;", new { productId, productDeviceId, Counting = StockMovementType.Counting }, transaction);
			var lastCountingMovement = connection.QueryFirstOrDefault<DateTime>(@"SELECT Date 
FROM ProductStockMovement 
WHERE MovementType = @Counting 
    AND ProductId=@productId AND ProductDeviceId=@productDeviceId 
ORDER BY Date DESC LIMIT 1;", new { productId, productDeviceId, Counting = StockMovementType.Counting }, transaction);
			// For AVERAGE_PRICE, movements of type 2 are left out, and the newest movement of any
			// type up to untilDate is appended last, so the final element is the newest movement.
			if (stockCalcType == StockCalcType.AVERAGE_PRICE)
			{
				var movements = new List<ProductStockMovement>();
				var auxMovements = connection.Query<ProductStockMovement>(@"SELECT * 
FROM ProductStockMovement 
WHERE Date >= @lastClosingYearMovement 
    AND Date >= @lastCountingMovement 
    AND Date <= @untilDate 
    AND ProductId=@productId AND ProductDeviceId=@productDeviceId 
    AND MovementType <> 2 
ORDER BY Date;", new { productId, productDeviceId, lastClosingYearMovement, lastCountingMovement, untilDate }, transaction);
				var auxMovement = connection.QueryFirstOrDefault<ProductStockMovement>(@"SELECT * FROM ProductStockMovement 
WHERE Date <= @untilDate 
AND ProductId=@productId AND ProductDeviceId=@productDeviceId 
ORDER BY Date DESC LIMIT 1;", new { productId, productDeviceId, lastClosingYearMovement, lastCountingMovement, untilDate }, transaction);
				if (auxMovements != null)
					movements.AddRange(auxMovements);
				if (auxMovement != null)
					movements.Add(auxMovement);
				return movements;
			}
			// Otherwise this returns every movement from the latest counting date through
			// untilDate inclusive, oldest first.
			return connection.Query<ProductStockMovement>(@"SELECT * FROM ProductStockMovement 
WHERE Date >= @lastClosingYearMovement 
    AND Date >= @lastCountingMovement 
    AND Date <= @untilDate 
    AND ProductId=@productId AND ProductDeviceId=@productDeviceId 
ORDER BY Date;", new { productId, productDeviceId, lastClosingYearMovement, lastCountingMovement, untilDate }, transaction);
		}

		/// <summary>
		/// Returns the Stock of the newest movement, matched by product code, dated before
		/// firstMovementDate, or InitialQuantity when that Stock is null. With no earlier movement
		/// the inner join yields no row and the result is 0.
		/// </summary>
		private decimal GetProductInitialStock(int productId, int productDeviceId, DateTime firstMovementDate, DbConnection connection, DbTransaction transaction)
		{
			return connection.QueryFirstOrDefault<decimal>(@"SELECT COALESCE(m.Stock, p.InitialQuantity, 0) 
FROM Product p INNER JOIN ProductStockMovement m ON m.ProductCode=p.Code 
WHERE m.Date < @firstMovementDate AND p.Id=@productId AND p.DeviceId=@productDeviceId 
ORDER BY m.Date DESC LIMIT 1;", new { productId, productDeviceId, firstMovementDate }, transaction);
		}

		/// <summary>
		/// Values stock from In and Counting movements. AVERAGE_PRICE weights purchase price by
		/// quantity: In 10 at 2 and In 5 at 3 give 35/15 ≈ 2.33. Other types consume the total Out
		/// quantity from the inventory movements in order, as passed for most types or newest first
		/// for LIFO, and then average what remains. Quantities on the passed movement objects are
		/// overwritten.
		/// </summary>
		public decimal CalculateProductAveragePrice(IEnumerable<ProductStockMovement> movements, StockCalcType stockCalcType)
		{
			var inventoryMovements = movements.Where(c => (c.MovementType == StockMovementType.Counting || c.MovementType == StockMovementType.In)).ToArray();
			if (stockCalcType == StockCalcType.AVERAGE_PRICE)
			{
				var stock = inventoryMovements.Sum(m => m.Quantity);
				if (stock > decimal.Zero)
					return inventoryMovements.Sum(c => c.Quantity * c.PurchasePrice.GetValueOrDefault()) / stock;
				return decimal.Zero;
			}
			if (stockCalcType == StockCalcType.LIFO)
				inventoryMovements = inventoryMovements.OrderByDescending(c => c.Date).ToArray(); // has to be sorted DECS
			// Example: In 10 at 2, In 5 at 3, Out 12. Taken in date order, the first is used up
			// with 2 left to consume and the second keeps 3, giving 3. For LIFO the 5 go first and
			// the 10 keeps 3, giving 2.
			decimal quantity = movements.ToArray().Where(c => c.MovementType == StockMovementType.Out).Sum(c => c.Quantity);
			foreach (var movement in inventoryMovements)
			{
				var remaining = movement.Quantity - quantity;
				if (remaining >= decimal.Zero)
				{
					movement.Quantity = remaining;
					break;
				}
				movement.Quantity = decimal.Zero;
				quantity = -remaining;
			}
			var totalQuantity = inventoryMovements.Sum(c => c.Quantity);
			// If the outs exceed all inventory, every quantity ends at zero and the result is 0.
			if (totalQuantity > decimal.Zero)
				return inventoryMovements.Sum(c => c.Quantity * c.PurchasePrice.GetValueOrDefault()) / totalQuantity;
			return decimal.Zero;
		}
		#endregion

		/// <summary>
		/// Queues creation of stock movements for a saved document and returns at once. Errors are
		/// logged and the transaction rolled back rather than reported to the caller. Only the
		/// listed document types and the InitialAnual license produce movements.
		/// </summary>
		private void AddStockMovementByBillingDocument(DocumentHeader document, Organization organization, LicenseType licenseType)
		{
			if (document.TypeId != DocumentType.FT && document.TypeId != DocumentType.FS && document.TypeId != DocumentType.FR
                && document.TypeId != DocumentType.NC && document.TypeId != DocumentType.GD) // ignorar o tipo de documentos que não alteram stock
				return;
			if (licenseType != LicenseType.InitialAnual)
				return;
			Task.Run(() => // não é necessário aguardar
			{
				using var connection = InitConnection(true);
				if (connection.State == System.Data.ConnectionState.Closed)
					connection.Open();
				using var transaction = connection.BeginTransaction();
				try
				{
					int deviceId = GetDeviceId();
					int nextTableId = GetNextTableId(connection, deviceId, "ProductStockMovement");
					// Loads the document's lines with positive quantity whose product changes
					// stock (product setting first, then category) or has a composed stock
					// definition. UnitPrice is net of both percentage discounts, e.g. 100 with 10
					// and 5 gives 100×0.9×0.95 = 85.5.
					var documentLines = connection.Query<BillingDocumentStockMovement>(@"SELECT dl.Id AS 'LineId', dl.DeviceId AS 'LineDeviceId', dl.DocumentId, dl.DocumentDeviceId, 
CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'DocCode', dh.DocumentDate,
p.MeasureUnitId, p.Id AS 'ProductId', p.DeviceId AS 'ProductDeviceId', dl.ProductCode, p.PurchasePrice,
dl.Quantity, dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) AS 'UnitPrice', 
COALESCE(p.StockQuantity, 0) AS 'StockQuantity', dh.IssuerUserId, dh.TypeId AS 'DocTypeId', p.ComposedStock 
FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId 
INNER JOIN BillingDocumentType dt ON dh.TypeId = dt.Id 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
INNER JOIN Product p ON p.Id=dl.ProductId AND p.DeviceId=dl.ProductDeviceId 
INNER JOIN ProductCategories pc ON pc.Id=p.CategoryId AND pc.DeviceId=p.CategoryDeviceId 
WHERE dh.Id > 0 AND dh.Id = @Id AND dh.DeviceId = @DeviceId AND dl.Quantity > 0 
AND (COALESCE(p.ChangeStock, pc.ChangeStock) = 1 OR p.ComposedStock IS NOT NULL);",
						new BaseEntity { Id = document.Id, DeviceId = document.DeviceId }, transaction);
					// Returning here disposes the transaction uncommitted; nothing has been
					// written yet.
					if (documentLines == null || !documentLines.Any())
						return;
					var stockMovements = new List<ProductStockMovement>();
					foreach (var documentLine in documentLines.Where(m => m.DocumentId > 0))
					{
						var composedStock = ComposedStock.Parse(documentLine.ComposedStock);
						// Lines decrease stock unless the document type is 5, which adds stock as
						// an In movement.
						int factorMov = -1;
						if (documentLine.DocTypeId == 5)
							factorMov = 1;
						// A composed product moves stock on each parent listed in its definition
						// instead of on itself. Parents are matched by code ignoring case, and are
						// skipped if missing or not stock-changing. E.g. selling 3 of a product
						// with component quantity 2 takes 6 from that parent.
						if (composedStock != null && composedStock.Any())
						{
							var parents = connection.Query<Product>(@"SELECT p.* FROM Product p 
INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId 
WHERE COALESCE(p.ChangeStock, c.ChangeStock) = 1 AND p.Code IN @codes;",
								new { codes = composedStock.Select(p => p.ParentCode).ToArray() }, transaction);
							foreach (var parent in composedStock)
							{
								var parentProduct = parents.FirstOrDefault(p => string.Equals(p.Code, parent.ParentCode, StringComparison.OrdinalIgnoreCase));
								if (parentProduct != null)
								{
									var stockQuantity = parentProduct.StockQuantity + factorMov * (documentLine.Quantity * parent.Quantity);
									stockMovements.Add(new ProductStockMovement
									{
										Id = ++nextTableId,
										DeviceId = deviceId,
										BillingDocCode = documentLine.DocCode,
										BillingDocumentId = documentLine.DocumentId,
										BillingDocumentDeviceId = documentLine.DocumentDeviceId,
										BillingDocLineId = documentLine.LineId,
										BillingDocLineDeviceId = documentLine.LineDeviceId,
										Date = documentLine.DocumentDate,
										MeasureUnitId = documentLine.MeasureUnitId,
										ProductId = parentProduct.Id,
										ProductDeviceId = parentProduct.DeviceId,
										ProductCode = parentProduct.Code,
										Quantity = documentLine.Quantity * parent.Quantity,
										SellingPrice = documentLine.UnitPrice,
										StartStock = parentProduct.StockQuantity,
										Stock = stockQuantity,
										SystemDate = DateTime.Now,
										UserId = documentLine.IssuerUserId,
										MovementType = factorMov < 0 ? StockMovementType.Out : StockMovementType.In
									});
								}
							}
							continue;
						}
						// Plain products move by the line quantity, starting from the stock read
						// in the query or set by an earlier line of the same product.
						var calcAuxStock = documentLine.StockQuantity + (factorMov) * documentLine.Quantity;
						stockMovements.Add(new ProductStockMovement
						{
							Id = ++nextTableId,
							DeviceId = deviceId,
							BillingDocCode = documentLine.DocCode,
							BillingDocumentId = documentLine.DocumentId,
							BillingDocumentDeviceId = documentLine.DocumentDeviceId,
							BillingDocLineId = documentLine.LineId,
							BillingDocLineDeviceId = documentLine.LineDeviceId,
							Date = documentLine.DocumentDate,
							MeasureUnitId = documentLine.MeasureUnitId,
							ProductId = documentLine.ProductId,
							ProductDeviceId = documentLine.ProductDeviceId,
							ProductCode = documentLine.ProductCode,
							Quantity = documentLine.Quantity,
							SellingPrice = documentLine.UnitPrice,
							StartStock = documentLine.StockQuantity,
							Stock = calcAuxStock,
							SystemDate = DateTime.Now,
							UserId = documentLine.IssuerUserId,
							MovementType = factorMov < 0 ? StockMovementType.Out : StockMovementType.In
						});
						// Later lines of the same product start from this line's result.
						foreach (var same in documentLines.Where(l => l.ProductId == documentLine.ProductId && l.ProductDeviceId == documentLine.ProductDeviceId)) same.StockQuantity = calcAuxStock;
					}
					// Writes all movements and product stock updates in the same transaction
					// before commit.
					SaveStockMovements(stockMovements, organization, connection, transaction);
					transaction.Commit();
				}
				catch (Exception ex)
				{
					log.LogException(ex);
					transaction.Rollback();
				}
			})
			.SafeFireAndForget();
		}

		/// <summary>
		/// Se UseOfflineStorage estiver ativo, irá guardar os movimentos de stock offline
		/// </summary>
		/// <param name="stockMovements">Movimentos stock</param>
		private void SaveStockMovements(IEnumerable<ProductStockMovement> stockMovements, Organization organization, DbConnection connection, DbTransaction transaction)
		{
			// Null or empty input writes nothing.
			if (stockMovements == null || !stockMovements.Any())
				return;
			// INSERIR movimento stock offline
			if (organization.UseOfflineStorage)
				connection.Execute(@"INSERT INTO ProductStockMovement 
(Id,DeviceId,BillingDocCode,BillingDocumentId,BillingDocumentDeviceId,BillingDocLineId,BillingDocLineDeviceId,Date,MeasureUnitId,
ProductCode,ProductId,ProductDeviceId,Quantity,SellingPrice,StartStock,Stock,SystemDate,UserId,MovementType,Description) 
VALUES 
(@Id,@DeviceId,@BillingDocCode,@BillingDocumentId,@BillingDocumentDeviceId,@BillingDocLineId,@BillingDocLineDeviceId,@Date,@MeasureUnitId,
@ProductCode,@ProductId,@ProductDeviceId,@Quantity,@SellingPrice,@StartStock,@Stock,@SystemDate,@UserId,@MovementType,@Description)", stockMovements, transaction);
			// Runs once per movement in order, so when one product has several movements its
			// StockQuantity ends as the last one's Stock; this runs whether or not the movements
			// were inserted.
			connection.Execute("UPDATE Product SET StockQuantity=@Stock,LastUpdateDate=CURRENT_TIMESTAMP WHERE Id=@ProductId AND DeviceId=@ProductDeviceId;", stockMovements, transaction);
		}
	}
}
