using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Somente leitura, movimento de stocks de documentos
    /// </summary>
    public sealed class BillingDocumentStockMovement
    {
        public int DocumentId { get; set; } //- Id do documento
        public int DocumentDeviceId { get; set; } //- Dispositivo do documento
        public int LineId { get; set; } //- Id da linha
        public int LineDeviceId { get; set; } //- Dispositivo da linha
        public String DocCode { get; set; } // Código do documento
        public String ProductCode { get; set; } // Código do produto
        public DateTime DocumentDate { get; set; } //- Data do documento
        public int DocTypeId { get; set; } //- Id do tipo de documento
        public int? MeasureUnitId { get; set; } //- Unidade de medida
        /// <summary>
        /// For a composed product ProductId names the component, so one document line may appear
        /// once per component.
        /// </summary>
        public int ProductId { get; set; } //- Id do produto (se for composto é do componente)
        public int ProductDeviceId { get; set; } //- Id do dispositivo
        /// <summary>
        /// PurchasePrice and MeasureUnitId are nullable, so sums or lookups over them need a null
        /// fallback.
        /// </summary>
        public decimal? PurchasePrice { get; set; } //- Preço de compra do produto se existir
        public decimal Quantity { get; set; } //- Quantidade
        public decimal UnitPrice { get; set; } // Preço Unitário do produto
        public decimal StockQuantity { get; set; } //- Quantidade em stock 0 nos documentos do tipo Encomenda e Movimento de Produção
        public String IssuerUserId { get; set; } // Id do emissor do documento
        /// <summary>
        /// ComposedStock is a string, not a bool, so it is tested by its text.
        /// </summary>
        public String ComposedStock { get; set; } // Se é composto
    }
}
