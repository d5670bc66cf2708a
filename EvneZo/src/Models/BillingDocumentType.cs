using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Tipo de documentos de facturação, servirá para associar os números de facturação
    /// </summary>
    public sealed class BillingDocumentType
    {
        /// <summary>
        /// Id do tipo de documento
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Id do dispositivo
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Nome do tipo de documento
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Código do tipo de documento
        /// </summary>
        public String Code { get; set; }

        /// <summary>
        /// Descrição do tipo de documento
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Activo / Inactivo
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Notas legais associadas ao tipo de documento
        /// </summary>
        public String LegalNotes { get; set; }

        /// <summary>
        /// Notas a mostrar no rappel, caso se aplique ao tipo de documento
        /// </summary>
        public String LegalNotesRappel { get; set; }

        /// <summary>
        /// Valor máximo do documento
        /// </summary>
        public decimal? MaxValue { get; set; }

        /// <summary>
        /// Classe onde for usado
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// Código do tipo de documento
        /// </summary>
        public override string ToString()
        {
            // Returns Code, so lists bound to this type show the short code, such as FT, instead
            // of Name. A null Code gives a null string.
            return Code;
        }

        /// <summary>
        /// Gera os dados iniciais para as tabelas na base de dados
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<BillingDocumentType> GenerateData()
        {
            // Seed rows with fixed Ids. Id 13 is skipped, so Ids are not contiguous and can't be
            // derived from list position. DeviceId stays 0, and MaxValue, LegalNotes and
            // LegalNotesRappel stay null on every row.
            return new BillingDocumentType[]
            {
                // Documentos de Venda
                new BillingDocumentType() { Id = 1, Code = "FT", Name = "Fatura", Class = "SI", Description = "Fatura, emitida nos termos do artigo 36.º do Código do IVA", IsActive = true },
                new BillingDocumentType() { Id = 2, Code = "FS", Name = "Fatura simplificada", Class = "SI", Description = "Fatura simplificada, emitida nos termos do artigo 40.º do Código do IVA", IsActive = true  },
                new BillingDocumentType() { Id = 3, Code = "FR", Name = "Fatura-recibo", Class = "SI", Description = "Fatura-recibo", IsActive = true },
                new BillingDocumentType() { Id = 4, Code = "ND", Name = "Nota de débito", Class = "SI", Description = "Nota de débito", IsActive = true },
                new BillingDocumentType() { Id = 5, Code = "NC", Name = "Nota de crédito", Class = "SI", Description = "Nota de crédito", IsActive = true },
                new BillingDocumentType() { Id = 6, Code = "OR", Name = "Orçamento", Class = "WD", Description = "Orçamento", IsActive = true },
                new BillingDocumentType() { Id = 7, Code = "GT", Name = "Guia de transporte", Class = "MG", Description = "Guia de transporte", IsActive = true },
                new BillingDocumentType() { Id = 8, Code = "GR", Name = "Guia de remessa", Class = "MG", Description = "Guia de remessa", IsActive = true },
                new BillingDocumentType() { Id = 9, Code = "GA", Name = "Guia de movimentação", Class = "MG", Description = "Guia de movimentação", IsActive = true },
                new BillingDocumentType() { Id = 10, Code = "GC", Name = "Guia de consignação", Class = "MG", Description = "Guia de consignação", IsActive = true },
                new BillingDocumentType() { Id = 11, Code = "GD", Name = "Guia de devolução", Class = "MG", Description = "Guia de devolução", IsActive = true },
                new BillingDocumentType() { Id = 12, Code = "RG", Name = "Recibo geral", Class = "PY", Description = "Recibo geral", IsActive = true },
                new BillingDocumentType() { Id = 14, Code = "CM", Name = "Consulta mesa", Class = "WD", Description = "Consulta mesa", IsActive = true },
                // Documentos adicionais
                new BillingDocumentType() { Id = 15, Code = "NE", Name = "Nota Encomenda", Class = "WD", Description = "Nota Encomenda", IsActive = true },
                new BillingDocumentType() { Id = 16, Code = "FC", Name = "Fatura consignação", Class = "WD", Description = "Fatura consignação", IsActive = true },
                new BillingDocumentType() { Id = 17, Code = "CC", Name = "Crédito consignação", Class = "WD", Description = "Crédito consignação", IsActive = true },
                new BillingDocumentType() { Id = 18, Code = "PF", Name = "Fatura Pró-forma", Class = "WD", Description = "Fatura Pró-forma", IsActive = true },
                new BillingDocumentType() { Id = 19, Code = "OU", Name = "Outros", Class = "WD", Description = "Outros", IsActive = true },
                new BillingDocumentType() { Id = 20, Code = "FO", Name = "Folha de obra", Class = "WD", Description = "Folha de obra", IsActive = true },
                // Tipo de Documentoos Faturação
                new BillingDocumentType() { Id = 21, Code = "RC", Class = "PY", Name = "Recibo IVA Caixa", Description = "Recibo emitido no âmbito do regime de IVA de Caixa", IsActive = true }
            };
        }
    }
}
