namespace EvneZo.Models
{
    /// <summary>
    /// Tipo de licença
    /// dígito das dezenas identifica o tipo de licença anual ou perpétua
    /// dígito das unidades identifica o tipo de licença
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// As an example of the digit rule, 10 has tens digit 1 and units digit 0.
        /// </summary>
        InitialAnual = 4,
        MicroAnual = 7,
        MicroPerpetual = 10,
        InitialPerpetual = 11
    }
}
