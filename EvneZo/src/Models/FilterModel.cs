using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Modelo de filtro entre os dispositivos e os servidores
    /// </summary>
    public sealed class FilterModel
    {
        /// <summary>
        /// Versão do dispositivo
        /// </summary>
        public String DeviceVersion { get; set; }

        /// <summary>
        /// Data da última actualização
        /// </summary>
        public DateTime LastUpdateDate { get; set; }

        /// <summary>
        /// Posição a partir da qual se deverá começar a seleccionar
        /// </summary>
        public int Skip { get; set; }

        /// <summary>
        /// Número de itens a seleccionar
        /// </summary>
        public int Take { get; set; }

        /// <summary>
        /// Documentos a filtrar
        /// </summary>
        public IEnumerable<BillingDocumentLastModifiedDate> BillingDocumentsFilter { get; set; }
    }
}
