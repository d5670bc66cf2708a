using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Classe que contem as informacoes para Fatura Electronica.
    /// </summary>
    public sealed class EletronicBillingInfo
    {

        /// <summary>
        /// Valor de adiantamento 
        /// </summary>
        public decimal PrePaidAmount { get; set; }

        /// <summary>
        /// Referencia da Encomenda para CIUS PT
        /// </summary>
        public string OrderReference { get; set; }

        /// <summary>
        /// Referencia do Contrato para CIUS PT
        /// </summary>
        public string ContractReference { get; set; }

        /// <summary>
        /// Referencia do Projecto para CIUS PT
        /// </summary>
        public string ProjectReference { get; set; }

        /// <summary>
        /// Cabimento
        /// </summary>
        public string Cabimento { get; set; }

        /// <summary>
        /// Compromisso
        /// </summary>
        public string Compromisso { get; set; }

        /// <summary>
        /// Nullable, so a document may carry no due date.
        /// </summary>
        public DateTime? DueDate { get; set; }

    }
}
