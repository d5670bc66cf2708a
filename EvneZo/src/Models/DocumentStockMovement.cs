namespace EvneZo.Models
{
    /// <summary>
    /// Classe que contem as informacoes dos itens do documentos com afectam o stock
    /// </summary>
    public sealed class DocumentStockMovement
    {

        /// <summary>
        /// Id with DeviceId identifies this movement. DocumentNo and TypeId tell which document
        /// produced it.
        /// </summary>
        public int Id { get; set; }

        public int DeviceId { get; set; }

        /// <summary>
        /// Documento movimentado
        /// </summary>
        public string DocumentNo { get; set; }

        /// <summary>
        /// Tipo de Documento movimento
        /// <see cref="DocumentType"/>
        /// </summary>
        public DocumentType TypeId { get; set; }

    }
}
