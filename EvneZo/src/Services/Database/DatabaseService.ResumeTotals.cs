/*
 * Builds the summary sections of a billing report from a set of document headers: totals per type
 * and series, per line category and tax code, per customer payment mechanism, per product, per
 * product type, and per tax code split into sales and returns, plus a per-document list of
 * withholdings. Most methods first keep documents with Normal status and a positive number. They
 * then add figures into TotalsByDoc or TotalsByTaxes entries found by linear search, and turn each
 * entry into a report row whose numbers are strings formatted for the current culture. The
 * category and product methods recompute figures by placing line subsets on a scratch
 * DocumentHeader and calling UpdateTotalsSummary. The payment and subcategory methods read the
 * database through InitConnection and Dapper, and the withholding method passes customer names
 * through Decrypt with a per-device key from local settings.
 */
using Dapper;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace EvneZo.Services.Database

{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        //Totais para o resumo de vendas por série e tipo de documento
        public IEnumerable<ReportBillingResumeTotalsByDoc> GetResumeTotalsByBillingNumber(IEnumerable<DocumentHeader> documents)
        {
            //calcula os totais por grupo
            var groupedDocsByTax = documents.Where(d => d.Status == DocumentStatus.Normal && d.Number > 0)
                .GroupBy(d => new { Code = d.BillingNumber.Code, TypeId = d.TypeId })
                .Select(g => new TotalsByDoc
                {
                    Name = $"({g.Key.TypeId}) {g.Key.Code}",
                    GrossTotal = g.Sum(c => c.Total),
                    NetTotal = g.Sum(c => c.AffectedValue),
                    TaxTotal = g.Sum(c => c.VATValue),
                });


            // The grouped query is lazy, so Any() and the foreach below each evaluate it. Each
            // group is one (type, series code) pair: two Normal documents of the same type and
            // series with totals 10 and 5.5 give one row whose GrossTotal is 15.5 before
            // formatting.
            var calculatedVatTotals = new List<ReportBillingResumeTotalsByDoc>();
            if (groupedDocsByTax != null && groupedDocsByTax.Any())
            {
                foreach (var vatTotal in groupedDocsByTax)
                {
                    // Format "N" uses the current culture's group separator and its default number
                    // of decimal digits, so the strings differ between cultures; the raw decimals
                    // are not kept in this row.
                    calculatedVatTotals.Add(new ReportBillingResumeTotalsByDoc()
                    {
                        Name = vatTotal.Name,
                        GrossTotal = vatTotal.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = vatTotal.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = vatTotal.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                    });
                }
            }

            return calculatedVatTotals.ToArray();
        }

        //Totais para o resumo de vendas por Categoria de documento
        public IEnumerable<ReportBillingResumeTotalsByCategory> GetResumeTotalsByCategory(IEnumerable<DocumentHeader> documents)
        {
            //Apenas documentos que são faturas s, nc e nd.
            var filteredDocs = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            // Only documents whose type enum value is 3 or lower get past the filter above. This
            // accumulator is keyed by category name, ignoring case, together with tax code, and
            // each entry holds the summed tax base and tax amount for that pair across all
            // filtered documents.
            var calculatedVatTotals = new List<TotalsByDoc>();
            foreach (var doc in filteredDocs)
            {
                // GroupName is compared without regard to case, so "Food" and "FOOD" count as one
                // category, and the first spelling met becomes the category name.
                var docVatCategories = doc.DocumentLines.Select(l => l.GroupName).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
                // The scratch header copies only the tax-inclusion flag and the two decimal-place
                // counts. Each category is therefore summarised with the source document's
                // settings, while the source document's own lines are never reassigned.
                var auxDocHeader = new DocumentHeader { IsTaxIncluded = doc.IsTaxIncluded, DecimalPlaces = doc.DecimalPlaces, DecimalPlacesTaxes = doc.DecimalPlacesTaxes };

                //contabiliza os valores do documento atual para cada categoria.
                foreach (var category in docVatCategories)
                {
                    // The same scratch header is reused for every category, and its lines are
                    // replaced before each summary so that one category's lines never feed
                    // another's totals.
                    auxDocHeader.DocumentLines = doc.DocumentLines
                       .Where(c => string.Equals(c.GroupName, category, StringComparison.OrdinalIgnoreCase))
                       .ToArray();
                    // Each summary entry carries a tax code with its base and amount. The entries
                    // are merged into the accumulator straight away rather than kept per document.
                    var taxesSummary = auxDocHeader.UpdateTotalsSummary();
                    foreach (var tax in taxesSummary)
                    {
                        // A match needs the same tax code and the same category name, ignoring
                        // case. For example, tax code T with base 100 in one document and base 50
                        // in another, under the same category, gives one entry with NetTotal 150.
                        var foundPP = calculatedVatTotals.FirstOrDefault(c => c.VATPercentage == tax.TaxCode && string.Equals(c.Name, category, StringComparison.OrdinalIgnoreCase));
                        if (foundPP != null)
                        {
                            foundPP.NetTotal += tax.TaxBase;
                            foundPP.TaxTotal += tax.TaxAmount;
                        }
                        else
                        {
                            calculatedVatTotals.Add(new TotalsByDoc
                            {
                                Name = category,
                                NetTotal = tax.TaxBase,
                                TaxTotal = tax.TaxAmount,
                                VATPercentage = tax.TaxCode,
                            });
                        }
                    }
                }
            }

            // There is one report row per (category, tax code) pair, in the order the pairs were
            // first met, and the VAT column shows the tax code formatted with "N".
            var report= new List<ReportBillingResumeTotalsByCategory>();
            if (calculatedVatTotals != null && calculatedVatTotals.Count > 0)
            {
                foreach (var vatTotal in calculatedVatTotals)
                {
                    report.Add(new ReportBillingResumeTotalsByCategory()
                    {
                        Code = vatTotal.Name,
                        VatTax = vatTotal.VATPercentage.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = vatTotal.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = vatTotal.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                    });
                }
            }

            return report.ToArray();
        }


        //Totais para o resumo de vendas por Meio de pagamento do cliente
        public IEnumerable<ReportBillingResumeTotalsByPayments> GetResumeTotalsByPayments(IEnumerable<DocumentHeader> documents)
        {
            //Apenas documentos que são faturas s, nc e nd.
            var filteredDocs = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            // The connection only reads the payment mechanisms, while grouping and formatting also
            // run inside this using block, before the connection is disposed.
            using (var connection = InitConnection())
            {
                // All payment mechanisms are loaded in one query and matched in memory by Id. With
                // Dapper's default buffering, the rows are already in memory when the connection
                // closes.
                var paymentMechanism = connection.Query<Models.PaymentMechanism>("SELECT * FROM PaymentMechanism;");
                // Documents are grouped by the customer's payment mechanism id, and each name is
                // built as code, " - ", description. If no loaded mechanism has that id,
                // FirstOrDefault yields null and the row's name is null; the ! only silences the
                // nullable warning.
                var calculatedVatTotals = filteredDocs
                   .GroupBy(d => d.PaymentMechanismCustomerId)
                   .Select(g => new TotalsByDoc
                   {
                       Name = paymentMechanism.Where(p => p.Id == g.Key).Select(p => p.Code + " - " + p.Description).FirstOrDefault()!,
                       GrossTotal = g.Sum(c => c.Total),
                       NetTotal = g.Sum(c => c.AffectedValue),
                       TaxTotal = g.Sum(c => c.VATValue),
                   });



                var calulatedVatTotals = new List<ReportBillingResumeTotalsByPayments>();
                // calculatedVatTotals is a lazy query, so Any() and the foreach below each run the
                // grouping and the name lookup.
                if (calculatedVatTotals != null && calculatedVatTotals.Any())
                {
                    foreach (var vatTotal in calculatedVatTotals)
                    {
                        calulatedVatTotals.Add(new ReportBillingResumeTotalsByPayments()
                        {
                            Code = vatTotal.Name,
                            GrossTotal = vatTotal.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                            NetTotal = vatTotal.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                            TaxTotal = vatTotal.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                        });
                    }
                }

                // ToArray materialises the rows before the return leaves the using block.
                return calulatedVatTotals.ToArray();
            }        
        }

        /// <summary>
        /// This is the key selector for GroupBy in GetResumeTotalsByProduct. It builds a fresh line
        /// holding only code, quantity, unit price, both discounts and VAT percentage. When the
        /// local device hides product codes, the product name goes into ProductCode, so both
        /// grouping and the report label use the name. GroupBy compares these keys with
        /// DocumentLine's default equality comparer, so which lines share a group depends on how
        /// DocumentLine defines equality.
        /// </summary>
        private DocumentLine GroupLineByCodeOrName(DocumentLine l)
        {
            if (cacheService.LocalDevice.HideProductCode)
            {
                return new DocumentLine()
                {
                    ProductCode = l.ProductName,
                    Quantity = l.Quantity,
                    UnitPrice = l.UnitPrice,
                    Discount = l.Discount,
                    Discount2 = l.Discount2,
                    VATPercentage = l.VATPercentage,
                };
            }

            return new DocumentLine()
            {
                ProductCode = l.ProductCode,
                Quantity = l.Quantity,
                UnitPrice = l.UnitPrice,
                Discount = l.Discount,
                Discount2 = l.Discount2,
                VATPercentage = l.VATPercentage,
            };
        }
        /// <summary>
        /// This builds the same key as GroupLineByCodeOrName with ProductType added, and
        /// GetResumeTotalsByProductType uses it as its grouping key.
        /// </summary>
        private DocumentLine GroupLineByCodeNameProductType(DocumentLine l)
        {
            if (cacheService.LocalDevice.HideProductCode)
            {
                return new DocumentLine()
                {
                    ProductType = l.ProductType,
                    ProductCode = l.ProductName,
                    Quantity = l.Quantity,
                    UnitPrice = l.UnitPrice,
                    Discount = l.Discount,
                    Discount2 = l.Discount2,
                    VATPercentage = l.VATPercentage,
                };
            }

            return new DocumentLine()
            {
                ProductType = l.ProductType,
                ProductCode = l.ProductCode,
                Quantity = l.Quantity,
                UnitPrice = l.UnitPrice,
                Discount = l.Discount,
                Discount2 = l.Discount2,
                VATPercentage = l.VATPercentage,
            };
        }
        //Totais para o resumo de vendas por produto
        public IEnumerable<ReportBillingResumeTotalsByProduct> GetResumeTotalsByProduct(IEnumerable<DocumentHeader> documents)
        {
            //Apenas documentos que são faturas s, nc e nd.
            var filteredDocs = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            // This accumulator spans all documents and is keyed by product label (code or name),
            // ignoring case; Qt sums the quantities.
            var calculatedVatTotals = new List<TotalsByDoc>();
            // The scratch list is reused for every group. It is cleared before the loop and after
            // each group, so it holds exactly one line when totals are computed.
            var linesGroupedByCode = new List<DocumentLine>();
            foreach (var doc in filteredDocs)
            {
                var groupedLines = doc.DocumentLines.GroupBy(GroupLineByCodeOrName);
                // The scratch header carries the document's tax-inclusion flag and decimal places,
                // so the recomputed totals follow that document's settings.
                var auxDocHeader = new DocumentHeader { IsTaxIncluded = doc.IsTaxIncluded, DecimalPlaces = doc.DecimalPlaces, DecimalPlacesTaxes = doc.DecimalPlacesTaxes };

                linesGroupedByCode.Clear();
                foreach (var line in groupedLines)
                {
                    // One line is rebuilt from the group key, taking the key's own quantity and
                    // price plus the document's DecimalPlaces, which the key does not carry.
                    linesGroupedByCode.Add(new DocumentLine()
                    {
                        ProductCode = line.Key.ProductCode,
                        Quantity = line.Key.Quantity,
                        UnitPrice = line.Key.UnitPrice,
                        VATPercentage = line.Key.VATPercentage,
                        Discount = line.Key.Discount,
                        Discount2 = line.Key.Discount2,
                        DecimalPlaces = doc.DecimalPlaces,
                    });


                    //contabiliza os valores do documento atual para cada produto.
                    auxDocHeader.DocumentLines = linesGroupedByCode;
                    // The totals read below are the ones left on the scratch header by this call,
                    // so it must run after the line list has been assigned.
                    auxDocHeader.UpdateTotalsSummary();

                    // Products are merged across documents by label, ignoring case. For example,
                    // "A" with gross 12.30 in one document and "a" with 24.60 in another give one
                    // entry named "A" with GrossTotal 36.90, and Qt is the sum of both key
                    // quantities.
                    var foundProduct = calculatedVatTotals.FirstOrDefault(c => c.Name.Equals(line.Key.ProductCode, StringComparison.OrdinalIgnoreCase));
                    if (foundProduct != null)
                    {
                        foundProduct!.GrossTotal += auxDocHeader.Total;
                        foundProduct.NetTotal += auxDocHeader.AffectedValue;
                        foundProduct.TaxTotal += auxDocHeader.VATValue;
                        foundProduct.Qt += line.Key.Quantity;
                    }
                    else
                    {
                        calculatedVatTotals.Add(new TotalsByDoc
                        {
                            Name = line.Key.ProductCode,
                            GrossTotal = auxDocHeader.Total,
                            NetTotal = auxDocHeader.AffectedValue,
                            TaxTotal = auxDocHeader.VATValue,
                            Qt = line.Key.Quantity,                            
                        });
                    }

                    // The list is emptied so that the next group's totals come from its own line
                    // only.
                    linesGroupedByCode.Clear();
                }
            }

            // Rows follow the order in which products were first met, and every figure, quantity
            // included, is formatted with "N" in the current culture.
            var report= new List<ReportBillingResumeTotalsByProduct>();
            if (calculatedVatTotals != null && calculatedVatTotals.Count > 0)
            {
                foreach (var vatTotal in calculatedVatTotals)
                {
                    report.Add(new ReportBillingResumeTotalsByProduct()
                    {
                        Code = vatTotal.Name,
                        GrossTotal = vatTotal.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = vatTotal.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = vatTotal.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                        Qt = vatTotal.Qt.ToString("N", CultureInfo.CurrentCulture),
                    });
                }
            }

            return report.ToArray();
        }

        //Totais para o resumo de vendas por tipo de produto
        public IEnumerable<ReportBillingResumeTotalsByProduct> GetResumeTotalsByProductType(IEnumerable<DocumentHeader> documents)
        {
            //Apenas documentos que são faturas s, nc e nd.
            var filteredDocs = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            // The accumulation matches GetResumeTotalsByProduct, except that each entry also
            // records a product type in Group.
            var calculatedVatTotals = new List<TotalsByDoc>();
            var linesGroupedByCode = new List<DocumentLine>();
            foreach (var doc in filteredDocs)
            {
                var groupedLines = doc.DocumentLines.GroupBy(GroupLineByCodeNameProductType);
                var auxDocHeader = new DocumentHeader { IsTaxIncluded = doc.IsTaxIncluded, DecimalPlaces = doc.DecimalPlaces, DecimalPlacesTaxes = doc.DecimalPlacesTaxes };

                linesGroupedByCode.Clear();
                foreach (var line in groupedLines)
                {
                    // Unlike in the product report, the rebuilt line keeps ProductType from the
                    // key.
                    linesGroupedByCode.Add(new DocumentLine()
                    {
                        ProductCode = line.Key.ProductCode,
                        Quantity = line.Key.Quantity,
                        UnitPrice = line.Key.UnitPrice,
                        VATPercentage = line.Key.VATPercentage,
                        Discount = line.Key.Discount,
                        Discount2 = line.Key.Discount2,
                        ProductType = line.Key.ProductType,
                        DecimalPlaces = doc.DecimalPlaces
                    }) ;


                    //contabiliza os valores do documento atual para cada produto.
                    auxDocHeader.DocumentLines = linesGroupedByCode;
                    auxDocHeader.UpdateTotalsSummary();

                    // Matching is still by product label alone. If one product appears with two
                    // product types, both are summed into one entry, and Group keeps the type of
                    // the first line met.
                    var foundProduct = calculatedVatTotals.FirstOrDefault(c => c.Name.Equals(line.Key.ProductCode, StringComparison.OrdinalIgnoreCase));
                    if (foundProduct != null)
                    {
                        foundProduct!.GrossTotal += auxDocHeader.Total;
                        foundProduct.NetTotal += auxDocHeader.AffectedValue;
                        foundProduct.TaxTotal += auxDocHeader.VATValue;
                        foundProduct.Qt += line.Key.Quantity;
                    }
                    else
                    {
                        calculatedVatTotals.Add(new TotalsByDoc
                        {
                            Name = line.Key.ProductCode,
                            Group = line.Key.ProductType,
                            GrossTotal = auxDocHeader.Total,
                            NetTotal = auxDocHeader.AffectedValue,
                            TaxTotal = auxDocHeader.VATValue,
                            Qt = line.Key.Quantity                          
                        });
                    }

                    linesGroupedByCode.Clear();
                }
            }

            var report= new List<ReportBillingResumeTotalsByProduct>();
            if (calculatedVatTotals != null && calculatedVatTotals.Count > 0)
            {
                foreach (var vatTotal in calculatedVatTotals)
                {
                    // Besides the culture-formatted strings, the row carries the raw decimal
                    // totals and quantity, which do not depend on the current culture.
                    report.Add(new ReportBillingResumeTotalsByProduct()
                    {
                        ProductType = vatTotal.Group,
                        Code = vatTotal.Name,
                        GrossTotal = vatTotal.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = vatTotal.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = vatTotal.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                        Qt = vatTotal.Qt.ToString("N", CultureInfo.CurrentCulture),
                        GrossTotalValue = vatTotal.GrossTotal,
                        NetTotalValue = vatTotal.NetTotal,
                        TaxTotalValue = vatTotal.TaxTotal,
                        QtValue = vatTotal.Qt,
                    });
                }
            }

            return report.ToArray();
        }

        public IEnumerable<ReportBillingResumeTotalsByTaxes> GetResumeTotalsByTaxes(IEnumerable<DocumentHeader> documents)
        {
            //Apenas documentos que são faturas s e nd.
            var invoices = documents.Where(d => ((int)d.TypeId <= 3 || d.TypeId == DocumentType.ND) && d.Status == DocumentStatus.Normal && d.Number > 0);
            // Invoices are types with enum value 3 or lower plus ND, and credit notes are NC only.
            // Both sets need Normal status and a positive number.
            var creditNotes = documents.Where(d => d.TypeId == DocumentType.NC && d.Status == DocumentStatus.Normal && d.Number > 0);
            // This accumulator is keyed by the pair (section name, tax code); the section names
            // are the literals used below, compared ignoring case.
            var calculatedTaxesTotals = new List<TotalsByTaxes>();

            //totaliza em vendas as financeiras ou não
            foreach (var doc in invoices)
            {
                // The document's own tax summary supplies the base and amount for each of its tax
                // entries, so nothing is recomputed from lines here.
                var taxSummary = doc.GetTaxSummary();
                foreach (var tax in taxSummary)
                {
                    var foundTotal = calculatedTaxesTotals.FirstOrDefault(c => string.Equals(c.Name, "Vendas", StringComparison.OrdinalIgnoreCase) && c.VatPercentage == tax.TaxCode);
                    if (foundTotal != null)
                    {
                        foundTotal.NetTotal += tax.TaxBase;
                        // Each document's tax amount is rounded to 2 decimals, midpoint away from
                        // zero, before it is added, while the base is added unrounded. For
                        // example, two documents each with tax 0.125 add 0.13 + 0.13 = 0.26, not
                        // the 0.25 that the raw sum gives.
                        foundTotal.TaxAmount += Math.Round(tax.TaxAmount, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        calculatedTaxesTotals.Add(new TotalsByTaxes
                        {
                            Name = "Vendas",
                            VatPercentage = tax.TaxCode,
                            NetTotal = tax.TaxBase,
                            TaxAmount = Math.Round(tax.TaxAmount, 2, MidpointRounding.AwayFromZero)
                        });
                    }
                }
            }

            //totaliza em devoluções as notas de credito
            foreach (var doc in creditNotes)
            {
                var taxSummary = doc.GetTaxSummary();
                foreach (var tax in taxSummary)
                {
                    // Credit notes go to a separate "Devoluções" section, so a tax code found in
                    // both sections yields two rows. Their amounts are added as returned, with no
                    // sign change here.
                    var foundTotal = calculatedTaxesTotals.FirstOrDefault(c => string.Equals(c.Name, "Devoluções", StringComparison.OrdinalIgnoreCase) && c.VatPercentage == tax.TaxCode);
                    if (foundTotal != null)
                    {
                        foundTotal.NetTotal += tax.TaxBase;
                        foundTotal.TaxAmount += Math.Round(tax.TaxAmount, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        calculatedTaxesTotals.Add(new TotalsByTaxes
                        {
                            Name = "Devoluções",
                            VatPercentage = tax.TaxCode,
                            NetTotal = tax.TaxBase,
                            TaxAmount = Math.Round(tax.TaxAmount, 2, MidpointRounding.AwayFromZero)
                        });
                    }
                }
            }

            // Rows keep insertion order: every "Vendas" tax code in first-seen order, then every
            // "Devoluções" one.
            var report= new List<ReportBillingResumeTotalsByTaxes>();
            if (calculatedTaxesTotals != null && calculatedTaxesTotals.Count > 0)
            {
                foreach (var vatTotal in calculatedTaxesTotals)
                {
                    report.Add(new ReportBillingResumeTotalsByTaxes()
                    {
                        Name = vatTotal.Name,
                        VATPercentage = vatTotal.VatPercentage.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = vatTotal.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxAmount = vatTotal.TaxAmount.ToString("N", CultureInfo.CurrentCulture),
                    });
                }
            }

            return report.ToArray();
        }


        //Totais para o resumo de Retenções
        public IEnumerable<ReportBillingResumeWithholdingTotals> GetResumeTotalsByWithholding(IEnumerable<DocumentHeader> documents)
        {
            //Apenas documentos com retenção.
            var filteredDocs = documents.Where(d => d.Status == DocumentStatus.Normal && d.WithholdingValue > 0);
            // The local settings map each device id to the key that is passed to Decrypt for
            // customer names.
            var settings = GetLocalSettings();
            var report= new List<ReportBillingResumeWithholdingTotals>();
            // There is one row per document with withholding, and nothing is aggregated. The
            // filter does not look at type or number. A null WithholdingValue fails the > 0 test,
            // which is why .Value below cannot throw.
            foreach (var doc in filteredDocs)
            {
                // The label joins the type enum's text, the series code and the number, so type X,
                // code S1 and number 12 give "X S1/12". The date uses a fixed year-month-day
                // pattern, and amounts use two decimals.
                var withholding = new ReportBillingResumeWithholdingTotals()
                {
                    DeviceId= doc.DeviceId,
                    Customer = doc.CustomerName,
                    Document = $"{doc.TypeId} {doc.BillingNumber.Code}/{doc.Number}",
                    DocumentDate = doc.DocumentDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture),
                    Total = doc.Total.ToString("N2", CultureInfo.CurrentCulture),
                    Withholding = doc.WithholdingValue.Value.ToString("N2", CultureInfo.CurrentCulture),
                };

                // If the settings hold no key for the document's device, the customer name is
                // reported as stored, without calling Decrypt.
                if(settings.Devices.TryGetValue(doc.DeviceId, out var hashKey))
                {                    
                    withholding.Customer = withholding.Customer.Decrypt(hashKey);
                }

                report.Add(withholding);
            }

            return report.ToArray();
        }

        /// <summary>
        /// Returns every subcategory ordered by OrderPOS and then Code. Dapper's default buffered
        /// query reads all rows before the using block disposes the connection.
        /// </summary>
        public IEnumerable<SubCategories> GetSubCategories()
        {
            using (var connection = InitConnection())
            {
                return connection.Query<SubCategories>("SELECT * FROM SubCategories ORDER BY OrderPOS, Code;");
            }
        }
    }
}
