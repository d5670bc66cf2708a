/*
 * Builds a stock inventory file for one organization and period from a list of products, either as
 * XML that can be checked against an embedded XSD or as semicolon-separated CSV, and reads either
 * format back into products. Init must run before either generator, because they use the folder,
 * end date, organization, product list, lookup lists and logger that it stores. Both generators
 * set FileName, build the same StockFile through GetHeader and GetStocks, and record problems in
 * the inherited ValidationsErrors. Writing goes ahead only while the inherited ErrorFound flag is
 * clear.
 */
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models.Stocks.StocksFile.V1;
using EvneZo.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvneZo.Models.Stocks.StocksFile
{
    public sealed class StocksFileV1_2 : StocksFileBase
    {
        ILoggerService log;
        IEnumerable<MeasureUnit> measureUnits;
        IEnumerable<StocksMovementsCategories> movementsCategories;
        IEnumerable<Product> products;
        bool validateXML;
        DateTime endDate;
        string folder;
        Organization org;
        /// <summary>
        /// Null until a generator runs. After that it holds the path of the last file targeted,
        /// even when writing failed.
        /// </summary>
        public string FileName { get; set; } = null;

        public StocksFileV1_2()
        {
        }

        /// <summary>
        /// Only stores the arguments. The read methods use none of them.
        /// </summary>
        public void Init(bool validateXML, string folder, DateTime endDate, Organization org, IEnumerable<Product> products, IEnumerable<MeasureUnit> measureUnits, IEnumerable<StocksMovementsCategories> movementsCategories, ILoggerService log)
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
            // The month is written as two digits and the year as four, so March gives _03_
            // followed by the year.
            FileName = Path.Combine(folder, $"Existencias_{org.TaxID}_{endDate.ToString("MM")}_{endDate.Year}.xml");
            StockFile stockFile = new StockFile() { StockHeader = GetHeader(org), Stock = GetStocks(products) };
            // NoStock is true both when GetStocks returns null for no products and when it returns
            // an empty array because no product has a positive quantity.
            if (stockFile.Stock != null && stockFile.Stock.Count() > 0)
            {
                stockFile.StockHeader.NoStock = false;
            }
            else
            {
                stockFile.StockHeader.NoStock = true;
            }
            // Validation runs only when it was requested at Init and ErrorFound is clear. Its
            // messages go to ValidationsErrors.
            if (validateXML && !ErrorFound)
            {
                ValidateXml(stockFile, Properties.Resources.Stock_1_2);
            }
            if (!ErrorFound)
            {
                XmlWriterSettings settings = new XmlWriterSettings { Encoding = Encoding.UTF8, Async = true };
                try
                {
                    using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                    {
                        XmlSerializer serializerProduto = new XmlSerializer(typeof(StockFile));
                        serializerProduto.Serialize(writer, stockFile);
                        writer.Flush();
                    }
                }
                catch (Exception ex)
                {
                    // A write failure returns null, the same as the ErrorFound case, so callers
                    // can tell the cases apart only from ValidationsErrors and the log.
                    log.LogException(ex);
                    ValidationsErrors.AppendLine(ex.Message);
                    return null;
                }
                return stockFile;
            }
            else
            {
                return null;
            }  
        }

        /// <summary>
        /// Returns null on success. When writing throws, it returns the exception message.
        /// Otherwise it returns the whole ValidationsErrors text, which may be empty; this also
        /// happens when there is no stock, in which case no file is written and, unlike the XML
        /// path, NoStock is not set.
        /// </summary>
        public string GenerateStockFileCsv()
        {
            FileName = Path.Combine(folder, $"Existencias_{org.TaxID}_{endDate.ToString("MM")}_{endDate.Year}.csv");
            StockFile stockFile = new StockFile() { StockHeader = GetHeader(org), Stock = GetStocks(products) };
            if (validateXML && !ErrorFound)
            {
                ValidateXml(stockFile, Properties.Resources.Stock_1_2);
            }
            if (!ErrorFound && stockFile.Stock != null && stockFile.Stock.Count() > 0)
            {
                StringBuilder sb = new StringBuilder();
                // ReadStockFileCsv reads these columns by position: code is cell 1, description 2,
                // barcode 3 and quantity 4. Category and unit are not read back.
                sb.AppendLine("ProductCategory;ProductCode;ProductDescription;ProductNumberCode;ClosingStockQuantity;UnitOfMeasure");
                foreach (Stock stock in stockFile.Stock)
                {
                    // Code, description and barcode are quoted, with inner quotes doubled.
                    sb.AppendLine($"{stock.ProductCategoryString};{QuoteCsv(stock.ProductCode)};{QuoteCsv(stock.ProductDescription)};{QuoteCsv(stock.ProductNumberCode)};{stock.ClosingStockQuantity};{stock.UnitOfMeasure}");
                }
                try
                {
                    File.WriteAllText(FileName, sb.ToString(), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    ValidationsErrors.AppendLine(ex.Message);
                    log.LogException(ex);
                    return ex.Message;
                }
                return null;
            }
            return ValidationsErrors.ToString();
        }

        /// <summary>
        /// Returns null when the file does not exist and skips the first line as the header. A row
        /// with fewer than five cells makes cells[4] throw IndexOutOfRangeException.
        /// </summary>
        public IEnumerable<Product> ReadStockFileCsv(string filename)
        {
            if (File.Exists(filename))
            {
                string[] csvFile = File.ReadAllLines(filename, Encoding.UTF8);
                // This is a culture object built from the invariant culture, so the point is the
                // decimal separator. Example: 12,5 is turned into 12.5 and parsed as 12.5.
                CultureInfo cultureInfo = new CultureInfo(CultureInfo.InvariantCulture.Name);
                List<Product> products = new List<Product>();
                for (int i = 1; i < csvFile.Length; i++)
                {
                    string[] cells = SplitCsvLine(csvFile[i]);
                    // The splitter removes the quotes added on export and undoubles inner quotes.
                    Product product = new Product() { Code = cells[1], Name = cells[2], 
                        MainBarCode = cells[3] };
                    // Quantities are written in the current culture, so a decimal comma is read as
                    // a point; unparsable values leave the quantity at zero while the product is
                    // still added.
                    if (decimal.TryParse(cells[4].Replace(',', '.'), NumberStyles.Number, cultureInfo, out decimal quantity))
                    {
                        product.StockQuantity = quantity;
                    }
                    products.Add(product);
                }
                return products;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the file is missing. Returns an empty list when deserialization gives
        /// null or the file has no Stock elements. The quantity is taken as stored, without
        /// parsing.
        /// </summary>
        public IEnumerable<Product> ReadStockFileXml(string filename, IFileService fileService)
        {
            if (File.Exists(filename))
            {
                StockFile stockFile = fileService.DeserializeXml<StockFile>(filename, Encoding.UTF8);
                List<Product> products = new List<Product>();
                if (stockFile?.Stock == null)
                {
                    return products;
                }
                foreach (Stock stock in stockFile.Stock)
                {
                    Product product = new Product()
                    {
                        Code = stock.ProductCode,
                        Name = stock.ProductDescription,
                        MainBarCode = stock.ProductNumberCode,
                        StockQuantity = stock.ClosingStockQuantity
                    };
                    products.Add(product);
                }
                return products;
            }
            return null;
        }

        /// <summary>
        /// Only products with StockQuantity above zero become stock lines. A null or empty list
        /// gives null, while a list with no positive quantity gives an empty array.
        /// </summary>
        private Stock[] GetStocks(IEnumerable<Product> products)
        {
            if (products != null && products.Any())
            {
                List<Stock> stocks = new List<Stock>();
                foreach (Product product in products.Where(p => p.StockQuantity > 0))
                {
                    // A blank barcode falls back to the product code, so ProductNumberCode is
                    // filled whenever Code is.
                    Stock stock = new Stock()
                    {
                        ClosingStockQuantity = product.StockQuantity,
                        ProductCode = product.Code,
                        ProductDescription = product.Name,
                        ProductNumberCode = string.IsNullOrWhiteSpace(product.MainBarCode) ? product.Code : product.MainBarCode
                    };
                    // A StockTypeId above zero selects the category with that Id, and a null or
                    // zero one selects the category with Id 1. When nothing matches, the category
                    // is null.
                    if (product.StockTypeId.GetValueOrDefault(0) > 0)
                    {
                        stock.ProductCategoryString = movementsCategories.Where(c => c.Id == product.StockTypeId.Value).Select(c => c.Code).FirstOrDefault();
                    }
                    else
                    {
                        stock.ProductCategoryString = movementsCategories.Where(c => c.Id == 1).Select(c => c.Code).FirstOrDefault();
                    }
                    // A unit must match both Id and DeviceId, and no match leaves it null. A null
                    // or zero MeasureUnitId gives the fixed code UN.
                    if (product.MeasureUnitId.GetValueOrDefault(0) > 0)
                    {
                        stock.UnitOfMeasure = measureUnits.Where(c => c.Id == product.MeasureUnitId.Value && c.DeviceId == product.MeasureUnitDeviceId.Value).Select(c => c.Code).FirstOrDefault();
                    }
                    else
                    {
                        stock.UnitOfMeasure = "UN";
                    }
                    stocks.Add(stock);
                }
                return stocks.ToArray();
            }
            return null;
        }

        private StockHeader GetHeader(Organization org)
        {
            // FileVersion is fixed at 1_02, and FiscalYear is the end date's year as text.
            return new StockHeader()
            {
                EndDate = endDate,
                FileVersion = "1_02",
                FiscalYear = endDate.Year.ToString(),
                TaxRegistrationNumber = org.TaxID
            };
        }
    }
}
