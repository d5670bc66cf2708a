using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Classe que contem as informacoes do documento de regularizacao para Saft
    /// </summary>
    public sealed class DocumentSettlement
    {

        /// <summary>
        /// Id and DeviceId together identify this settlement record. The document and the customer
        /// below are referenced the same way, each by a record id paired with a device id.
        /// </summary>
        public int Id { get; set; }

        public int DeviceId { get; set; }
        /// <summary>
        /// Identificador do registo do Documento que foi movimentado
        /// </summary>
        public int DocumentId { get; set; }

        /// <summary>
        /// Identificador da maquina do Documento que foi movimentado
        /// </summary>
        public int DocumentDeviceId { get; set; }

        /// <summary>
        /// Identificador do registo da conta corrente do cliente
        /// </summary>
        public int CustomerId { get; set; }

        /// <summary>
        /// Identificador do registo da conta corrente do cliente
        /// </summary>
        public int CustomerDeviceId { get; set; }

        /// <summary>
        /// Identificador da Organizacao
        /// </summary>
        public int OrganizationId { get; set; }

        /// <summary>
        /// Data do sistema
        /// </summary>
        public DateTime SystemDate { get; set; }

        /// <summary>
        /// Valor com o pagamento faturado ou em adiantamento 
        /// </summary>
        public decimal Value { get; set; }

    }
}
