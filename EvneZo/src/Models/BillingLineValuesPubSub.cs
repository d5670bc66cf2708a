/*
 * Property-only carrier classes with no behaviour of their own. Several come in pairs where a
 * second class with Change in its name shares a type with the first. FilterProductsPubSub and
 * FilterProductsChangePubSub both hold a ProductCategories, and the product printing pair both
 * hold a LabelReportSettings. RappelInfo stands apart, holding a Start and End time and a
 * description.
 */
using EvneZo.Extensions;
using System;
using System.Collections.Generic;

namespace EvneZo.Models 
{
    /// <summary>
    /// Bundles one DocumentLine with the lookup lists a line can draw on and its formatting flags.
    /// The lists are typed as IEnumerable, so a lazy source behind them is evaluated each time it
    /// is enumerated.
    /// </summary>
    public sealed class BillingLineValuesPubSub
    {
        public bool ApplyToAll { get; set; }
        public bool HaskForQuantity { get; set; }
        /// <summary>
        /// Plain int with no range check here; whoever fills it decides the valid count.
        /// </summary>
        public int DecimalPlaces { get; set; }
        public bool ShowQtCalculation { get; set; }
        public bool IsTaxIncluded { get; set; }

        public DocumentLine Line { get; set; }
        public IEnumerable<MeasureUnit> MeasureUnits { get; set; }
        public IEnumerable<Vat> Vats { get; set; }
        public IEnumerable<TaxExemption> TaxExemptions { get; set; }
        public IEnumerable<RetentionTax> RetentionTaxes { get; set; }
    }

    public sealed class PrintBillingDocumentPubSub
    {
        public DocumentHeader Document { get; set; }
       
        public bool UseTables { get; set; }
        public bool ShowChangePopup { get; set; }
        public LocalDevice LocalDevice { get; set; }

        /// <summary>
        /// Allergenics names and AllergenicFiles bytes are separate collections; nothing here pairs
        /// them by position or checks that their lengths match.
        /// </summary>
        public string[] Allergenics { get; set; }

        public IEnumerable<byte[]> AllergenicFiles { get; set; }

    }

    public sealed class PrintBillingDocumentChangePubSub
    {
        public bool PrintCanceled { get; set; }
        /// <summary>
        /// SwitchSimpleView and SwitchCompleteView are independent flags, so nothing here stops
        /// both from being set at once.
        /// </summary>
        public bool SwitchSimpleView { get; set; }
        public bool SwitchCompleteView { get; set; }
        public int Number { get; set; }
        public decimal Total { get; set; }
    }

    public sealed class FilterProductsPubSub
    {
        public ProductCategories Category { get; set; }
        public IEnumerable<ProductCategories> Categories { get; set; }
    }
    public sealed class FilterProductsChangePubSub
    {
        public string Filter { get; set; }
        public ProductCategories Category { get; set; }
        public ProductFilter FilterType { get; set; }
    }

    public sealed class PrintProductsPubSub
    {
        public Organization Organization { get; set; }

        public LabelReportSettings ReportSettings { get; set; }
        public int MaxProducts { get; set; }
    }

    public sealed class PrintProductsChangePubSub
    {
        public LabelReportSettings ReportSettings { get; set; }
        public bool PrintProductsNoQuantity { get; set; }

        /// <summary>
        /// IgnoreFirstLabels, SkipProducts and TakeProducts are plain ints with no bounds check
        /// here, so zero or negative values pass through unchanged.
        /// </summary>
        public int IgnoreFirstLabels { get; set; }
        public int SkipProducts { get; set; }
        public int TakeProducts { get; set; }
        public int ReportId { get; set; }
    }

    public sealed class RappelInfo
    {
        /// <summary>
        /// No check keeps Start at or before End.
        /// </summary>
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public string Description { get; set; }
    }

}
