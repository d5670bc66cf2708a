/*
 * Retention tax record with a name, type, code, decimal Tax value and active flag. A small catalog
 * class next to it lists the retention type codes.
 */
using System;

namespace EvneZo.Models 
{
    public sealed class RetentionTax
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string RetentionType { get; set; }

        public string RetentionCode { get; set; }

        public bool IsActive { get; set; }

        public decimal Tax { get; set; }

        public DateTime LastUpdateDate { get; set; }
    }

    /// <summary>
    /// Code and description pair; ToString joins them as "Code: Description", so the second entry
    /// shows as "IRC: pessoas coletivas".
    /// </summary>
    public sealed class RetentionTaxTypes
    {
        public string Code { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return Code + ": " + Description;
        }

        /// <summary>
        /// Builds a new three-entry array on every call, with IRS, IRC and IS in that order, so
        /// callers may change it without affecting later calls.
        /// </summary>
        public static RetentionTaxTypes[] GetRetentionTaxTypes()
        {
            return new RetentionTaxTypes[]
            {
                new RetentionTaxTypes()
                {
                    Code = "IRS",
                    Description = "pessoas singulares",
                },
                new RetentionTaxTypes()
                {
                    Code = "IRC",
                    Description = "pessoas coletivas",
                },
                new RetentionTaxTypes()
                {
                    Code = "IS",
                    Description = "imposto selo",
                },
            };
        }
    }
}
