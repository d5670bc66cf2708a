using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Representa pagamentos Mb associados a documentos
    /// </summary>
    public sealed class AtmReferencesPayment
    {
        public int DocumentId { get; set; } // Id do documento
        public int DocumentDeviceId { get; set; } // Dispositivo do documento
        public String Entity { get; set; } //- Entidade
        public String Reference { get; set; } //- Referência
        public decimal Total { get; set; } // Total do documento

        /// <summary>
        /// Formata um número de referência Mb
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public static string FormatReference(string reference)
        {
            // Only a reference of exactly 9 characters is formatted. Null, blank or any other
            // length gives an empty string.
            if (string.IsNullOrWhiteSpace(reference) || reference.Length != 9)
                return string.Empty;

            // Splits into three groups of three, so 123456789 becomes "123 456 789". The
            // characters are not checked to be digits.
            return reference.Substring(0, 3) + " " + reference.Substring(3, 3) + " " + reference.Substring(6, 3);
        }
    }
}
