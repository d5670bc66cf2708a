/*
 * Builds a monthly stock inventory file for one organization, either as XML validated against the
 * 2_01 schema resource or as semicolon-separated CSV, and reads either format back into Product
 * objects. Init must run first, because it stores the folder, end date, organization, product list
 * and lookup lists that both generate methods read. Both generators build the same StockFile from
 * GetHeader and GetStocks, stop when ErrorFound is set, and add write failures to
 * ValidationsErrors. The readers need only a path and map each stock line back onto code, name,
 * barcode, quantity and price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using EvneZo.Extensions;
using EvneZo.Interfaces;

namespace EvneZo.Models.Stocks.StocksFile.V2
{
    public sealed class StocksFileV2_1 : StocksFileBase
    {

        /// <summary>
        /// Each generate call sets this to the full path it targets, so callers can read it
        /// afterwards; the path is kept even when the write fails.
        /// </summary>
        public string FileName { get; set; }
        private ILoggerService log;
        private IEnumerable<MeasureUnit> measureUnits;
        private IEnumerable<Product> products;
        private IEnumerable<StocksMovementsCategories> movementsCategories;
        private bool validateXML;
        private DateTime endDate;
        private string folder;
        private Organization org;

        /// <summary>
        /// Stores the inputs without checks. A null folder or org throws only later, when a
        /// generate method builds the file name; a null products list just yields no stock lines.
        /// </summary>
        public void Init(bool validateXML, string folder, DateTime endDate, Organization org,
            IEnumerable<Product> products,IEnumerable<MeasureUnit> measureUnits, IEnumerable<StocksMovementsCategories> movementsCategories, ILoggerService log)
        {
            this.log = log;
            this.validateXML = validateXML;
            this.folder = folder;
            this.endDate = endDate;
            this.org = org;
            this.products = products;
            this.measureUnits = measureUnits;
            this.movementsCategories = movementsCategories;

        }

        public StockFile GenerateStockFileXml()
        {

            // The month is zero-padded by the MM format, so TaxID 123 with an end date in March
            // gives Existencias_123_03_ followed by the four-digit year.
            FileName = Path.Combine(folder, String.Format("Existencias_{0}_{1}_{2}.xml",  org.TaxID, endDate.ToString("MM"), endDate.Year));
            var xmlStockFile = new StockFile()
            {
                StockHeader = GetHeader(org),
                Stock = GetStocks(products)
            };

            // Stock is null when there are no products and empty when no product has a positive
            // quantity; both cases mark the header NoStock.
            if (xmlStockFile.Stock != null && xmlStockFile.Stock.Length > 0)
                xmlStockFile.StockHeader.NoStock = false;
            else
                xmlStockFile.StockHeader.NoStock = true;

            // Validation is skipped when an error is already recorded. ErrorFound is tested again
            // after it, so a failure flagged during validation stops the write.
            if (validateXML && !ErrorFound)
                ValidateXml<StockFile>(xmlStockFile, EvneZo.Properties.Resources.Inventario_2_01);

            if (!ErrorFound)
            {

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = System.Text.Encoding.UTF8,
                    Async = true
                };

                try
                {
                    using (XmlWriter w = XmlWriter.Create(FileName, settings))
                    {
                        XmlSerializer x = new XmlSerializer(typeof(EvneZo.Models.Stocks.StocksFile.V2.StockFile));
                        x.Serialize(w, xmlStockFile);
                        w.Flush();
                    }
                }
                catch (Exception ex)
                {
                    // A write failure returns null, the same result as a validation failure, so
                    // callers can tell the two apart only through ValidationsErrors.
                    log.LogException(ex);
                    ValidationsErrors.AppendLine(ex.Message);
                    return null;
                }
                return xmlStockFile;
            }

            return null;
        }



        /// <summary>
        /// Returns null on success and the exception message when writing fails. Otherwise it
        /// returns the accumulated ValidationsErrors text: after a validation failure, and also
        /// when there are no stock lines, in which case no file is written.
        /// </summary>
        public string GenerateStockFileCsv()
        {
            FileName = Path.Combine(folder, String.Format("Existencias_{0}_{1}_{2}.csv", org.TaxID, endDate.ToString("MM"), endDate.Year));
            var xmlStockFile = new StockFile()
            {
                StockHeader = GetHeader(org),
                Stock = GetStocks(products)
            };

            if (validateXML && !ErrorFound)
                ValidateXml<StockFile>(xmlStockFile, EvneZo.Properties.Resources.Inventario_2_01);

            if (!ErrorFound)
            {
                if(xmlStockFile.Stock != null && xmlStockFile.Stock.Length > 0)
                {
                    var content = new StringBuilder();
                    // This column order is the index order ReadStockFileCsv relies on: 1 code, 2
                    // description, 3 barcode, 4 quantity, 6 value. Category and unit are not read
                    // back.
                    content.AppendLine("ProductCategory;ProductCode;ProductDescription;ProductNumberCode;ClosingStockQuantity;UnitOfMeasure;ClosingStockValue");
                    foreach (var stock in xmlStockFile.Stock)
                    {
                        // Code, description and barcode are quoted, with inner quotes doubled, so
                        // ReadStockFileCsv can strip the quotes back off.
                        content.AppendLine($"{stock.ProductCategoryString};{QuoteCsv(stock.ProductCode)};{QuoteCsv(stock.ProductDescription)};{QuoteCsv(stock.ProductNumberCode)};{stock.ClosingStockQuantity};{stock.UnitOfMeasure};{stock.ClosingStockValue}");

                    }

                    try
                    {
                        File.WriteAllText(FileName, content.ToString(), Encoding.UTF8);
                    }
                    catch(Exception e)
                    {
                        ValidationsErrors.AppendLine(e.Message);
                        log.LogException(e);
                        return e.Message;
                    }
                    return null;
                }
            }
            return ValidationsErrors.ToString();
        }

        public IEnumerable<Product> ReadStockFileCsv(string filename)
        {
            if (!File.Exists(filename))
                return null;

            var lines = File.ReadAllLines(filename, Encoding.UTF8);
            // Numbers are written in the current culture, so a decimal comma is read as a point
            // with the invariant culture.
            var provider = new CultureInfo(CultureInfo.InvariantCulture.Name);

            var products = new List<Product>();
            // Starts at 1 to skip the header row, so a header-only or empty file returns an empty
            // list.
            for (int i = 1; i < lines.Length; i++)
            {
                var values = SplitCsvLine(lines[i]);
                var product = new Product
                {
                    Code = values[1],
                    Name = values[2],
                    MainBarCode = values[3]
                };

                decimal qty;
                // A quantity that does not parse leaves StockQuantity at its default and the row
                // is still added. For example, 12,5 becomes 12.5 and parses to 12.5.
                if (decimal.TryParse(values[4].Replace(',', '.'), NumberStyles.Number, provider, out qty))
                    product.StockQuantity = qty;
                decimal sellingPrice;
                // The value column fills PurchasePrice, the same property GetStocks falls back to
                // when it writes the value.
                if (values.Length > 6 && decimal.TryParse(values[6].Replace(',', '.'), NumberStyles.Number, provider, out sellingPrice))
                    product.PurchasePrice = sellingPrice;
                products.Add(product);

            }
            return products;

        }

        /// <summary>
        /// Returns null for a missing file and an empty list when the file has no Stock elements.
        /// Deserialization goes through the given fileService.
        /// </summary>
        public IEnumerable<Product> ReadStockFileXml(string filename, IFileService fileService)
        {
            if (!File.Exists(filename))
                return null;

            var xmlFile = fileService.DeserializeXml<StockFile>(filename, Encoding.UTF8);
            var products = new List<Product>();
            foreach(var stock in xmlFile.Stock ?? Enumerable.Empty<Stock>())
            {
                var product = new Product
                {
                    Code = stock.ProductCode,
                    Name = stock.ProductDescription,
                    MainBarCode = stock.ProductNumberCode,
                    StockQuantity = stock.ClosingStockQuantity,
                    PurchasePrice = stock.ClosingStockValue
                };

                products.Add(product);
            }

            return products;
        }


        Stock[] GetStocks(IEnumerable<Product> products)
        {
            // Null or empty input gives null rather than an empty array. Lines with zero or
            // negative quantity are dropped, so a non-empty list can still yield an empty array.
            if (products == null || !products.Any())
                return null;

            var sockets = new List<Stock>();
            foreach (var product in products.Where(p => p.StockQuantity > 0))
            {
                // The closing value prefers AveragePrice and falls back to PurchasePrice, then to
                // zero when neither is set. The schema requires a number code: the product code
                // stands in for a missing barcode, as in version 1.
                var line = new Stock { ClosingStockQuantity = product.StockQuantity, ClosingStockValue = product.AveragePrice ?? product.PurchasePrice.GetValueOrDefault(), ProductCode = product.Code, ProductDescription = product.Name, ProductNumberCode = string.IsNullOrWhiteSpace(product.MainBarCode) ? product.Code : product.MainBarCode };
           
                // Category and unit are looked up only when their ids are positive, and a missing
                // match leaves the field null. A unit must match both Id and DeviceId.
                if (product.StockTypeId.GetValueOrDefault() > 0)
                    line.ProductCategoryString = movementsCategories.Where(c => c.Id == product.StockTypeId.Value).Select(c => c.Code).FirstOrDefault();

                if (product.MeasureUnitId.GetValueOrDefault() > 0)
                    line.UnitOfMeasure = measureUnits.Where(c => (c.Id == product.MeasureUnitId.Value) && (c.DeviceId == product.MeasureUnitDeviceId.Value)).Select(c => c.Code).FirstOrDefault();

                sockets.Add(line);
            }
            return sockets.ToArray();
        }

        StockHeader GetHeader(Organization org)
        {
            // FileVersion matches the Inventario_2_01 schema that the XML is validated against,
            // and FiscalYear is the end date's year as text.
            return new StockHeader
            {
                EndDate = endDate,
                FileVersion = "2_01",
                FiscalYear = endDate.Year.ToString(),
                TaxRegistrationNumber = org.TaxID
            };
        }

    }


}
