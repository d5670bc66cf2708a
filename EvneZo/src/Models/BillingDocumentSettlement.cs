using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Liquidações efectuadas
    /// </summary>
    public sealed class BillingDocumentSettlement
    {
        public int Id { get; set; } //Id do recibo
        public int DeviceId { get; set; }
        public int DocumentHeaderId { get; set; } //Id do cabeçalho do documento de origem
        public int DocumentHeaderDeviceId { get; set; } //Id do dispositivo do documento de origem
        public DateTime? PaymentDate { get; set; } //Data da liquidação
        public decimal? PaymentAmount { get; set; } //Valor liquidado na moeda do documento
        public decimal? Discount { get; set; } //Desconto efectuado
        public String SettlementCode { get; set; } //Código da liquidação

        /// <summary>
        /// Insert supplies Id and DeviceId explicitly, so the caller assigns the key. The @ names
        /// must match property names for Dapper to bind them.
        /// </summary>
        public static string SqlInsert()
        {
            return "INSERT INTO BillingDocumentSettlement (Id,DeviceId,DocumentHeaderId,DocumentHeaderDeviceId,PaymentDate,PaymentAmount,Discount,SettlementCode) VALUES(@Id,@DeviceId,@DocumentHeaderId,@DocumentHeaderDeviceId,@PaymentDate,@PaymentAmount,@Discount,@SettlementCode);";
        }

        /// <summary>
        /// Only the payment fields change; the key and the source document link stay as inserted.
        /// Matching on both Id and DeviceId leaves another device's row with the same Id untouched.
        /// </summary>
        public static string SqlUpdate()
        {
            return "UPDATE BillingDocumentSettlement SET PaymentDate=@PaymentDate,PaymentAmount=@PaymentAmount,Discount=@Discount,SettlementCode=@SettlementCode WHERE Id=@Id AND DeviceId=@DeviceId;";
        }
    }
}
