using System.Collections.Generic;
using System.Globalization;
using EvneZo.Models.SaftV4;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Summary of a generated SAF-T file: its header, the number of records in each master table,
    /// the entries and totals of each source-document section, and the tax authority's answer when
    /// the file was submitted.
    /// </summary>
    public sealed class DialogSAFTResumeViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// One row of the summary: a section name, its number of entries and its totals.
        /// </summary>
        public sealed class ResumeLine
        {
            public string Name { get; set; }
            public int Entries { get; set; }
            public decimal TotalDebit { get; set; }
            public decimal TotalCredit { get; set; }
        }

        public AuditFile AuditFile { get; private set; }

        public Header Header => AuditFile?.Header;

        /// <summary>
        /// The answer of the tax authority, or null when the file was not submitted.
        /// </summary>
        public string ServerResult { get; private set; }

        public IList<ResumeLine> Lines { get; private set; }

        public void Init(AuditFile auditFile, string serverResult)
        {
            AuditFile = auditFile;
            ServerResult = serverResult;
            Lines = GetLines(auditFile);
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Sections missing from the file are left out. Movement of goods gives its number of
        /// lines and the quantity issued (as TotalDebit).
        /// </summary>
        public static IList<ResumeLine> GetLines(AuditFile auditFile)
        {
            var lines = new List<ResumeLine>();
            var master = auditFile?.MasterFiles;
            if (master != null)
            {
                lines.Add(new ResumeLine { Name = "Clientes", Entries = master.Customer?.Length ?? 0 });
                lines.Add(new ResumeLine { Name = "Fornecedores", Entries = master.Supplier?.Length ?? 0 });
                lines.Add(new ResumeLine { Name = "Artigos", Entries = master.Product?.Length ?? 0 });
                lines.Add(new ResumeLine { Name = "Taxas", Entries = master.TaxTable?.Length ?? 0 });
            }

            var documents = auditFile?.SourceDocuments;
            if (documents?.SalesInvoices != null)
                lines.Add(new ResumeLine { Name = "Documentos de faturação", Entries = ToInt(documents.SalesInvoices.NumberOfEntries), TotalDebit = documents.SalesInvoices.TotalDebit, TotalCredit = documents.SalesInvoices.TotalCredit });
            if (documents?.WorkingDocuments != null)
                lines.Add(new ResumeLine { Name = "Documentos de conferência", Entries = ToInt(documents.WorkingDocuments.NumberOfEntries), TotalDebit = documents.WorkingDocuments.TotalDebit, TotalCredit = documents.WorkingDocuments.TotalCredit });
            if (documents?.Payments != null)
                lines.Add(new ResumeLine { Name = "Recibos", Entries = ToInt(documents.Payments.NumberOfEntries), TotalDebit = documents.Payments.TotalDebit, TotalCredit = documents.Payments.TotalCredit });
            if (documents?.MovementOfGoods != null)
                lines.Add(new ResumeLine { Name = "Documentos de transporte", Entries = ToInt(documents.MovementOfGoods.NumberOfMovementLines), TotalDebit = documents.MovementOfGoods.TotalQuantityIssued });
            return lines;
        }

        private static int ToInt(string value)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : 0;
        }
    }
}
