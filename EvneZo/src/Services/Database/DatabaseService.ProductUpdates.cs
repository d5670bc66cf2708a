/*
 * Saves print-format settings, print configuration, products, product categories and subcategories
 * through Dapper, with each method opening and disposing its own connection from InitConnection.
 * Product and category writes run the same SQL again on cacheConnection when it exists and the
 * local device has CacheProducts set; subcategory writes go only to the main connection. The
 * format and print-configuration methods also put the saved object into cacheService, so later
 * reads can take it from there. New rows get their Id from GetNextTableId or GetNextTableIdAsync
 * for the current device id, and rows are found by the Id and DeviceId pair. Validation failures
 * come back as a message string, or as false with ValidationMessage set on the product.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;

namespace EvneZo.Services.Database;

public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
{
    /// <summary>
    /// Insert or Update ReportPaperPrinterFormat form
    /// </summary>
    /// <param name="reportPaperPrinterFormat"></param>
    public void UpdateReportPaperPrinterFormat(ReportPaperPrinterFormat reportPaperPrinterFormat)
    {
        using var connection = InitConnection();
        // ExecuteScalar returns the first column of the first row, or 0 when the table has no
        // rows, so an empty table leaves the incoming Id alone.
        var id = connection.ExecuteScalar<int>("SELECT Id FROM ReportPaperPrinterFormat;");
        // The table is kept as a single settings row: any stored Id replaces the caller's Id, so
        // saving again updates that row and never inserts a second one.
        if (id > 0)
        {
            reportPaperPrinterFormat.Id = id;
        }

        if (reportPaperPrinterFormat.Id > 0)
        {
            // There is no WHERE clause, so every row in the table is rewritten; this depends on
            // the table holding at most one row.
            _ = connection.Execute(@"UPDATE ReportPaperPrinterFormat SET 
ContactTelefoneFormat=@ContactTelefoneFormat,ContactCellPhoneFormat=@ContactCellPhoneFormat,ContactFaxFormat=@ContactFaxFormat,ContactEmailFormat=@ContactEmailFormat,
ContactWebsiteFormat=@ContactWebsiteFormat,IbanFormat=@IbanFormat,SwiftBicFormat=@SwiftBicFormat,JointStockFormat=@JointStockFormat,RegistryOfficeFormat=@RegistryOfficeFormat ",
                reportPaperPrinterFormat);
        }
        else
        {
            // This runs only when the table is empty and the incoming Id is 0 or negative.
            _ = connection.Execute(@"INSERT INTO ReportPaperPrinterFormat 
(ContactTelefoneFormat,ContactCellPhoneFormat,ContactFaxFormat,ContactEmailFormat,ContactWebsiteFormat,IbanFormat,SwiftBicFormat,JointStockFormat,RegistryOfficeFormat) 
VALUES 
(@ContactTelefoneFormat,@ContactCellPhoneFormat,@ContactFaxFormat,@ContactEmailFormat,@ContactWebsiteFormat,@IbanFormat,@SwiftBicFormat,@JointStockFormat,@RegistryOfficeFormat);",
                reportPaperPrinterFormat);
        }

        // The cached value becomes the object just written, including any Id taken from the table
        // above.
        cacheService.ReportPaperPrinterFormat = reportPaperPrinterFormat;

    }

    /// <summary>
    /// Get ReportThermalPrinterFormat object from database
    /// </summary>
    /// <returns></returns>
    public ReportThermalPrinterFormat GetReportThermalPrinterFormat()
    {
        using var connection = InitConnection();
        // When the table is empty, the value from ReportThermalPrinterFormat.Init() is returned
        // instead of null.
        return connection.QueryFirstOrDefault<ReportThermalPrinterFormat>("SELECT * FROM ReportThermalPrinterFormat") ?? ReportThermalPrinterFormat.Init();
    }

    /// <summary>
    /// Insert or Update ReportThermalPrinterFormat form
    /// </summary>
    /// <param name="reportThermalPrinterFormat"></param>
    public void UpdateReportThermalPrinterFormat(ReportThermalPrinterFormat reportThermalPrinterFormat)
    {
        using var connection = InitConnection();
        // Same single-row rule as the paper format: a stored Id wins over the caller's Id, so only
        // one row is ever kept.
        var id = connection.ExecuteScalar<int>("SELECT Id FROM ReportThermalPrinterFormat;");
        if (id > 0)
        {
            reportThermalPrinterFormat.Id = id;
        }

        if (reportThermalPrinterFormat.Id > 0)
        {
            // As with the paper format, there is no WHERE clause, so every row is rewritten.
            _ = connection.Execute(@"UPDATE ReportThermalPrinterFormat SET 
    BusinessNameFormat=@BusinessNameFormat,ContactTelefoneFormat=@ContactTelefoneFormat,ContactCellPhoneFormat=@ContactCellPhoneFormat,
    ContactFaxFormat=@ContactFaxFormat,ContactEmailFormat=@ContactEmailFormat,ContactWebsiteFormat=@ContactWebsiteFormat,IbanFormat=@IbanFormat,
    SwiftBicFormat=@SwiftBicFormat,JointStockFormat=@JointStockFormat,RegistryOfficeFormat=@RegistryOfficeFormat ",
                reportThermalPrinterFormat);
        }
        else
        {
            _ = connection.Execute(@"INSERT INTO ReportThermalPrinterFormat 
(BusinessNameFormat,ContactTelefoneFormat,ContactCellPhoneFormat,ContactFaxFormat,ContactEmailFormat,ContactWebsiteFormat,IbanFormat,SwiftBicFormat,
JointStockFormat,RegistryOfficeFormat) 
VALUES 
(@BusinessNameFormat,@ContactTelefoneFormat,@ContactCellPhoneFormat,@ContactFaxFormat,@ContactEmailFormat,@ContactWebsiteFormat,@IbanFormat,@SwiftBicFormat,
@JointStockFormat,@RegistryOfficeFormat);",
                reportThermalPrinterFormat);
        }

        // The cache is updated only after the insert or update has run.
        cacheService.ReportThermalPrinterFormat = reportThermalPrinterFormat;

    }


    /// <summary>
    /// Insert or Update Printing configuration
    /// </summary>
    /// <param name="printConfig"></param>
    public void UpdatePrintingConfiguration(PrintConfiguration printConfig)
    {
        if (printConfig == null)
        {
            // A null configuration is ignored, and the cached configuration stays as it was.
            return;
        }

        using var connection = InitConnection();
        // The timestamp is set on the object before the update, so the database row and the cached
        // object hold the same value.
        printConfig.LastModifiedDate = DateTime.Now;
        // Only the row matching both Id and DeviceId changes, and this method never inserts. If no
        // row matches, the database stays the same, but the cache below is still replaced.
        _ = connection.Execute(@"UPDATE PrintConfiguration SET 
    ShowContact=@ShowContact,FooterMessage1=@FooterMessage1,FooterMessage2=@FooterMessage2,FooterMessage3=@FooterMessage3,ReportWidth=@ReportWidth,
    LastModifiedDate=@LastModifiedDate,PrintBarcode=@PrintBarcode,AutoFit=@AutoFit,ShowPrintPreview=@ShowPrintPreview,UsePrintTool=@UsePrintTool,
    ShowChange=@ShowChange,GroupSameProducts=@GroupSameProducts,GiftFooterMessage=@GiftFooterMessage,PrintDiscountLines=@PrintDiscountLines,
    ShowCashDeskValues=@ShowCashDeskValues,TotalsByDevice=@TotalsByDevice,TotalsByDocument=@TotalsByDocument,TotalsByPaymentMechanism=@TotalsByPaymentMechanism,
    TotalsByCategory=@TotalsByCategory,TotalsByProduct=@TotalsByProduct,ShowTaxResume=@ShowTaxResume,ShowDocumentsCreated=@ShowDocumentsCreated,
    ShowCashDesckLines=@ShowCashDesckLines,ShowQtSum=@ShowQtSum,ShowContactCellPhone=@ShowContactCellPhone,ShowContactFax=@ShowContactFax,
    ShowContactEmail=@ShowContactEmail,ShowContactWebsite=@ShowContactWebsite,NIB=@NIB,IBAN=@IBAN,SwiftBic=@SwiftBic,BanckingOther=@BanckingOther,
    PrintLineDescription=@PrintLineDescription,ShowOperator=@ShowOperator,ShowDevice=@ShowDevice,PrintGroup=@PrintGroup,ReportLeftMargin=@ReportLeftMargin,
    PrintBillingSettlementValue=@PrintBillingSettlementValue,TotalsByProductType=@TotalsByProductType,TotalsByBillingNumber=@TotalsByBillingNumber,
    PrintRowNumber=@PrintRowNumber,PrintMeasureUnit=@PrintMeasureUnit,TotalsByWithholding=@TotalsByWithholding
WHERE Id=@Id AND DeviceId=@DeviceId;", printConfig);
        cacheService.PrintConfiguration = printConfig;

    }

    /// <summary>
    /// Update or Insert product
    /// </summary>
    /// <param name="product"></param>
    public async Task<bool> UpdateProductInsert(Product product)
    {
        if (product == null)
        {
            // Null returns false without setting any validation message.
            return false;
        }

        using var connection = InitConnection();
        // Any product with the same Code counts, whatever its Id. For example, saving code "A1"
        // when one row already has "A1" gives qt = 1, so the method returns false with
        // AnotherItemContainsSameCode.
        var qt = await connection.QueryFirstOrDefaultAsync<int>("SELECT COUNT(1) FROM Product WHERE Code=@Code;", new { product.Code }).ConfigureAwait(false);
        if (qt > 0)
        {
            product.ValidationMessage = AppResources.AnotherItemContainsSameCode;
            return false;
        }

        // Id 0 marks a new product that needs an id. A nonzero Id is kept together with whatever
        // DeviceId the caller set.
        if (product.Id == 0)
        {
            var deviceId = GetDeviceId();
            // The next free id is looked up for this device and the "Product" table, so ids are
            // unique per DeviceId rather than across the whole table.
            var max = await GetNextTableIdAsync(connection, deviceId, "Product").ConfigureAwait(false);
            product.Id = max;
            product.DeviceId = deviceId;
        }

        // Every insert is stamped with the cached organization id and the current local time.
        product.OrganizationId = cacheService.Organization.Id;
        product.SystemEntryDate = DateTime.Now;
        // MarkToUpdate is always inserted as the literal 1. OrderPOS is quoted with backticks in
        // the column list.
        string sql = @"INSERT INTO Product 
(CategoryDeviceId,CategoryId,ChangeStock,Code,DeviceId,Id,Image,ImagePath,InitialQuantity,QuantityToBill,
IsActive,IsAdjustment,MainBarCode,MeasureUnitId,Name,PurchasePrice,StockQuantity,UnitPrice,VatId,Description,POSName,
TypeId,OrganizationId,MeasureUnitDeviceId,StockTypeId,StockCalcType,SupplierCode,PreparationAreaId,PreparationAreaDeviceId,
PVP2,PVP3,PVP4,PVP5,PVP6,AveragePrice,HaveSerialNumber,MinStockQuantity,SystemEntryDate,`OrderPOS`,FontSize,PriceFontSize,
ProductClass,TaxExemptionId,MarkToUpdate,CategoryCode,MeasureUnitCode,ComposedStock,IsPosVisible,Ingredients,LabelReport,IsFavorite,BatchTypeId)
VALUES
(@CategoryDeviceId,@CategoryId,@ChangeStock,@Code,@DeviceId,@Id,@Image,@ImagePath,@InitialQuantity,@QuantityToBill,
@IsActive,@IsAdjustment,@MainBarCode,@MeasureUnitId,@Name,@PurchasePrice,@StockQuantity,@UnitPrice,@VatId,@Description,@POSName,
@TypeId,@OrganizationId,@MeasureUnitDeviceId,@StockTypeId,@StockCalcType,@SupplierCode,@PreparationAreaId,@PreparationAreaDeviceId,
@PVP2,@PVP3,@PVP4,@PVP5,@PVP6,@AveragePrice,@HaveSerialNumber,@MinStockQuantity,@SystemEntryDate,@OrderPOS,@FontSize,@PriceFontSize,
@ProductClass,@TaxExemptionId,1,@CategoryCode,@MeasureUnitCode,@ComposedStock,@IsPosVisible,@Ingredients,@LabelReport,@IsFavorite,@BatchTypeId);";

        await connection.ExecuteAsync(sql, product).ConfigureAwait(false);
        // The same SQL and parameter object are used here, so the cache database gets identical Id
        // and DeviceId values.
        if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
        {
            await cacheConnection.ExecuteAsync(sql, product).ConfigureAwait(false);
        }
        return true;
    }

    /// <summary>
    /// Update product
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    public async Task<bool> UpdateProductUpdate(Product product)
    {
        // Only stored products can be updated: null or a non-positive Id returns false with no
        // message.
        if (product == null || product.Id <= 0)
        {
            return false;
        }

        using var connection = InitConnection();
        // The duplicate-code check leaves out the product itself by Id only. A product with the
        // same Id on another device is therefore not counted.
        var qt = await connection.QueryFirstOrDefaultAsync<int>("SELECT COUNT(1) FROM Product WHERE Code=@Code AND Id<>@Id;", new { product.Code, product.Id }).ConfigureAwait(false);
        if (qt > 0)
        {
            product.ValidationMessage = AppResources.AnotherItemContainsSameCode;
            return false;
        }

        // If the stored product appears in any DocumentLine (joined on Id and DeviceId) and its
        // stored Code differs from the new one, the code change is refused. For example, stored
        // "X", new "Y" and one document line give a count of 1, so the method returns false.
        qt = await connection.QueryFirstOrDefaultAsync<int>(@"SELECT COUNT(1) FROM Product p 
INNER JOIN DocumentLine dl ON dl.ProductId = p.Id AND p.DeviceId = dl.ProductDeviceId 
WHERE p.Id=@Id AND p.DeviceId=@DeviceId AND p.Code <> @Code;", new { product.Id, product.DeviceId, product.Code }).ConfigureAwait(false);
        if (qt > 0)
        {
            product.ValidationMessage = AppResources.CannotChangeCode;
            return false;
        }

        // Same rule for the name: a product used on any document line keeps its stored Name.
        qt = await connection.QueryFirstOrDefaultAsync<int>(@"SELECT COUNT(1) FROM Product p 
INNER JOIN DocumentLine dl ON dl.ProductId = p.Id AND p.DeviceId = dl.ProductDeviceId 
WHERE p.Id=@Id AND p.DeviceId=@DeviceId AND p.Name <> @Name;", new { product.Id, product.DeviceId, product.Name }).ConfigureAwait(false);
        if (qt > 0)
        {
            product.ValidationMessage = AppResources.CannotChangeName;
            return false;
        }

        // LastUpdateDate comes from the database's CURRENT_TIMESTAMP, not from the object.
        // AveragePrice, OrganizationId and SystemEntryDate are not in the SET list, so they keep
        // their stored values.
        string sql = @"UPDATE Product SET 
BarcodeTypeId=@BarcodeTypeId,CategoryDeviceId=@CategoryDeviceId,CategoryId=@CategoryId,ChangeStock=@ChangeStock,
Code=@Code,Image=@Image,ImagePath=@ImagePath,IsActive=@IsActive,IsAdjustment=@IsAdjustment,MainBarCode=@MainBarCode,MeasureUnitId=@MeasureUnitId,
Name=@Name,PurchasePrice=@PurchasePrice,UnitPrice=@UnitPrice,VatId=@VatId,Description=@Description,POSName=@POSName,TypeId=@TypeId,
MeasureUnitDeviceId=@MeasureUnitDeviceId,StockTypeId=@StockTypeId,StockCalcType=@StockCalcType,SupplierCode=@SupplierCode,
PVP2=@PVP2,PVP3=@PVP3,PVP4=@PVP4,PVP5=@PVP5,PVP6=@PVP6,HaveSerialNumber=@HaveSerialNumber,MinStockQuantity=@MinStockQuantity,
StockQuantity=@StockQuantity,QuantityToBill=@QuantityToBill,IsFavorite=@IsFavorite,BatchTypeId=@BatchTypeId,`OrderPOS`=@OrderPOS,
FontSize=@FontSize,PriceFontSize=@PriceFontSize,ProductClass=@ProductClass,TaxExemptionId=@TaxExemptionId,MarkToUpdate=1,
CategoryCode=@CategoryCode,MeasureUnitCode=@MeasureUnitCode,InitialQuantity=@InitialQuantity,ComposedStock=@ComposedStock,
IsPosVisible=@IsPosVisible,Ingredients=@Ingredients,LabelReport=@LabelReport,LastUpdateDate=CURRENT_TIMESTAMP,
PreparationAreaId=@PreparationAreaId,PreparationAreaDeviceId=@PreparationAreaDeviceId 
WHERE DeviceId=@DeviceId AND Id=@Id;";

        _ = await connection.ExecuteAsync(sql, product).ConfigureAwait(false);
        // The update is run again on the cache database, with the same key columns.
        if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
        {
            _ = await cacheConnection.ExecuteAsync(sql, product).ConfigureAwait(false);
        }
        return true;
    }

    /// <summary>
    /// Update product
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    public async Task<bool> UpdateProductFromSaftStock(Product product)
    {
        // This update touches only the price, stock and measure-unit columns, plus the change flag
        // and timestamp. Name, code and the other fields stay as stored.
        if (product == null || product.Id <= 0)
        {
            return false;
        }

        using var connection = InitConnection();
        // The timestamp is set in code here and passed as a parameter, so the object and both
        // databases get the same value.
        product.LastUpdateDate = DateTime.Now;
        string sql = @"UPDATE Product SET PurchasePrice=@PurchasePrice,AveragePrice=@AveragePrice,StockQuantity=@StockQuantity,StockTypeId=@StockTypeId,
MeasureUnitId=@MeasureUnitId,MeasureUnitDeviceId=@MeasureUnitDeviceId,MeasureUnitCode=@MeasureUnitCode,
LastUpdateDate=@LastUpdateDate,MarkToUpdate=1 
WHERE DeviceId=@DeviceId AND Id=@Id;";

        _ = await connection.ExecuteAsync(sql, product).ConfigureAwait(false);
        // The update is run again on the cache database when product caching is on.
        if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
        {
            _ = await cacheConnection.ExecuteAsync(sql, product).ConfigureAwait(false);
        }
        return true;
    }

    /// <summary>
    /// Returns null on success and for a null category, and returns a resource message when the
    /// code is already taken.
    /// </summary>
    public string? UpdateProductCategory(ProductCategories category)
    {
        if (category == null)
        {
            return null;
        }

        using var connection = InitConnection();

        // A code clash means another row has this Code; the row with the same Id and DeviceId is
        // left out, so a category can keep its own code.
        if (connection.QueryFirstOrDefault<int>("SELECT COUNT(1) FROM ProductCategories WHERE Code=@Code AND NOT (Id=@Id AND DeviceId=@DeviceId);",
            new { category.Id, category.DeviceId, category.Code }) > 0)
        {
            return AppResources.CodeInUse;
        }

        // Whether a row exists for Id and DeviceId decides between update and insert.
        if (connection.QueryFirstOrDefault<int>("SELECT COUNT(1) FROM ProductCategories WHERE Id=@Id AND DeviceId=@DeviceId;",
            new { category.Id, category.DeviceId }) > 0)
        {
            const string updateSql = @"UPDATE ProductCategories SET Description=@Description,Code=@Code,IsActive=@IsActive,ChangeStock=@ChangeStock,
BlockOtherCategories=@BlockOtherCategories,DocumentTypeId=@DocumentTypeId,TypeId=@TypeId,StockTypeId=@StockTypeId,
StockCalcType=@StockCalcType,Color=@Color,ImagePath=@ImagePath,OrderPOS=@OrderPOS,IsPosVisible=@IsPosVisible,
MarkToUpdate=1,Image=@Image,FontSize=@FontSize
WHERE Id=@Id AND DeviceId=@DeviceId;";
            // Products keep a copy of their category's code in CategoryCode, so a changed code is
            // copied to every product of this category after the category row is updated.
            const string updateProducsSql = "UPDATE Product SET CategoryCode=@Code WHERE CategoryId=@Id AND CategoryDeviceId=@DeviceId;";
            connection.Execute(updateSql, category);
            connection.Execute(updateProducsSql, category);
            // The category update and the product code copy both run again on the cache database,
            // in the same order.
            if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
            {
                cacheConnection.Execute(updateSql, category);
                cacheConnection.Execute(updateProducsSql, category);
            }

        }
        else
        {
            // Only Id 0 gets a new Id and this device's id. A nonzero Id with no matching row is
            // inserted with the caller's Id and DeviceId.
            if (category.Id == 0)
            {
                category.DeviceId = GetDeviceId();
                category.Id = GetNextTableId(connection, category.DeviceId, "ProductCategories");
            }

            category.OrganizationId = cacheService.Organization.Id;
            // MarkToUpdate is inserted as the literal 1, as in the product insert.
            const string sql = @"INSERT INTO ProductCategories (Id,DeviceId,OrganizationId,Description,Code,IsActive,ChangeStock,BlockOtherCategories,DocumentTypeId,TypeId,StockTypeId,StockCalcType,Color,ImagePath,OrderPOS,IsPosVisible,MarkToUpdate,Image,FontSize)
VALUES (@Id,@DeviceId,@OrganizationId,@Description,@Code,@IsActive,@ChangeStock,@BlockOtherCategories,@DocumentTypeId,@TypeId,@StockTypeId,@StockCalcType,@Color,@ImagePath,@OrderPOS,@IsPosVisible,1,@Image,@FontSize);";
            connection.Execute(sql, category);
            if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
            {
                cacheConnection.Execute(sql, category);
            }
        }

        return null;
    }


    /// <summary>
    /// Returns string.Empty both on success and when there is nothing to delete (null or Id 0). Any
    /// other value is a message explaining why nothing was deleted.
    /// </summary>
    public string? DeleteProductCategory(ProductCategories category)
    {
        if (category == null || category.Id == 0)
        {
            return string.Empty;
        }

        using var connection = InitConnection();

        // A category still used by any product is not deleted.
        if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Product WHERE CategoryId=@Id AND CategoryDeviceId=@DeviceId;", new { category.Id, category.DeviceId }) > 0)
        {
            return AppResources.AssociatedProducts;
        }

        // A category that still has subcategories is not deleted either. Both checks run before
        // the DELETE, so a refused delete changes nothing.
        if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM SubCategories WHERE CategoryId=@Id AND CategoryDeviceId=@DeviceId;", new { category.Id, category.DeviceId }) > 0)
        {
            return AppResources.AssociatedSubCategories;
        }

        const string sql = "DELETE FROM ProductCategories WHERE Id=@Id AND DeviceId=@DeviceId;";
        connection.Execute(sql, new { category.Id, category.DeviceId });
        // The cache database gets the same delete, with the same key.
        if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
        {
            cacheConnection.Execute(sql, new { category.Id, category.DeviceId });
        }

        return string.Empty;
    }

    /// <summary>
    /// Runs synchronously and returns nothing, and writes only to the main connection. Nothing is
    /// mirrored to cacheConnection.
    /// </summary>
    public void UpdateProductSubCategoryAsync(SubCategories subCategory)
    {
        if (subCategory == null)
        {
            return;
        }

        using var connection = InitConnection();

        // A non-positive Id marks a new subcategory, which gets this device's id and the next id
        // for the "SubCategories" table.
        if (subCategory.Id <= 0)
        {
            var deviceId = GetDeviceId();
            var newId = GetNextTableId(connection, deviceId, "SubCategories");
            subCategory.DeviceId = deviceId;
            // The post-increment assigns the value GetNextTableId returned.
            subCategory.Id = newId++;
            connection.Execute(@"INSERT INTO SubCategories (Id,DeviceId,CategoryId,CategoryDeviceId,Description,Code,IsActive,OrderPOS,IsPosVisible,FontSize,Color,MarkToUpdate,Image)
VALUES (@Id,@DeviceId,@CategoryId,@CategoryDeviceId,@Description,@Code,@IsActive,@OrderPOS,@IsPosVisible,@FontSize,@Color,1,@Image);", subCategory);
        }
        else
        {
            // Existing subcategories are matched on Id and DeviceId, and MarkToUpdate is set to 1
            // on every update.
            connection.Execute(@"UPDATE SubCategories SET 
CategoryId=@CategoryId,CategoryDeviceId=@CategoryDeviceId,Description=@Description,Code=@Code,IsActive=@IsActive,IsPosVisible=@IsPosVisible,
OrderPOS=@OrderPOS,FontSize=@FontSize,Color=@Color,MarkToUpdate=1,Image=@Image
WHERE Id=@Id AND DeviceId=@DeviceId;", subCategory);
        }
    }

    public async Task DeleteProductSubCategoryAsync(SubCategories subCategory)
    {
        // Null or a non-positive Id is ignored.
        if (subCategory == null || subCategory.Id <= 0)
        {
            return;
        }

        using var connection = InitConnection();
        // Link rows in ProductsSubCategories are deleted first, so none point to the removed
        // subcategory. The two deletes are separate statements, so if the second fails, the links
        // are gone while the subcategory row remains.
        await connection.ExecuteAsync("DELETE FROM ProductsSubCategories WHERE SubCategoryId=@Id AND SubCategoryDeviceId=@DeviceId;", subCategory).ConfigureAwait(false);
        await connection.ExecuteAsync("DELETE FROM SubCategories WHERE Id=@Id AND DeviceId=@DeviceId;", subCategory).ConfigureAwait(false);
    }

}
