/*
 * Maps each DocumentStatus value to a short text code through one static method. Any value the
 * switch does not name gets an empty string.
 */
namespace EvneZo.Models
{
    /// <summary>
    /// Estado dos documentos
    /// </summary>
    public class BillingDocumentStatus
    {
        /// <summary>
        /// Código do estado do documento
        /// </summary>
        /// <param name="documentStatus"></param>
        /// <returns></returns>
        public static string GetCode(DocumentStatus documentStatus)
        {
            switch (documentStatus)
            {
                case DocumentStatus.Normal:
                    return "N";

                case DocumentStatus.Canceled:
                    return "A";

                case DocumentStatus.Preparing:
                    return "P";

                case DocumentStatus.Review:
                    // Review maps to a two-letter code, so the codes are not all one character
                    // long.
                    return "AN";

                case DocumentStatus.Adjudicated:
                    return "AJ";
            }
            return "";
        }
    }
}
