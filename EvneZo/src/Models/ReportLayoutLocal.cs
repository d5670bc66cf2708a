/*
 * Locally kept report layout with a code, display name, definition text and file name, plus an
 * active flag and timestamps. Unlike ReportLayout, it has no organization, no hash and no ToString
 * override.
 */
using System;

namespace EvneZo.Models
{
    public sealed class ReportLayoutLocal
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string DisplayName { get; set; }

        public string ReportDefinition { get; set; }
        public string FileName { get; set; }

        public bool IsActive { get; set; }

        public DateTime LastModifiedDate { get; set; }
        public DateTime SystemEntryDate { get; set; }
    }
}
