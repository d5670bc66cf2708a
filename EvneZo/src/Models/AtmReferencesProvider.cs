using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Contém os prestadores de referências Bms
    /// </summary>
    public sealed class AtmReferencesProvider : NotifyPropertyChanged
    {
        /// <summary>
        /// These keys are case-sensitive strings. EUPAGO keeps its mixed case, unlike the
        /// lower-case others, so it has to be matched exactly as written.
        /// </summary>
        public const string MANUAL = "manual";
        public const string LUSOPAY = "lusopay";
        public const string IFTHENPAY = "ifthenpay";
        public const string EUPAGO = "euPAGO";

        /// <summary>
        /// Id and DeviceId are plain auto-properties; only IsActive, Code, Entity and SubEntity
        /// raise change notification.
        /// </summary>
        private bool isactive;
        private string code;
        private string entity;
        private string subentity;

        /// <summary>
        /// ID do registo
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// ID do dispositivo
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Se está activa
        /// </summary>
        public bool IsActive { get { return isactive; } set { SetProperty(ref isactive, value); } }

        /// <summary>
        /// Código de registo
        /// </summary>
        public string Code { get { return code; } set { SetProperty(ref code, value); } }

        /// <summary>
        /// Entidade de faturação
        /// </summary>
        public string Entity { get { return entity; } set { SetProperty(ref entity, value); } }

        /// <summary>
        /// Sub-entidade de facturação
        /// </summary>
        public string SubEntity { get { return subentity; } set { SetProperty(ref subentity, value); } }
    }
}
