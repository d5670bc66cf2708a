using System;
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    /// <summary>
    /// Order header as read from the store; the ignored properties below are filled in code from
    /// separate lookups.
    /// </summary>
    public sealed class Order
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "current_state")]
        public int CurrentState { get; set; }
        [XmlElement(ElementName = "valid")]
        public bool Valid { get; set; }
        [XmlElement(ElementName = "date_add")]
        public DateTime Created { get; set; }
        [XmlElement(ElementName = "date_upd")]
        public DateTime Updated { get; set; }
        [XmlElement(ElementName = "secure_key")]
        public string SecureKey { get; set; }
        [XmlElement(ElementName = "payment")]
        public string Payment { get; set; }
        /// <summary>
        /// total_paid and total_paid_real are kept apart, since the amount actually paid can differ
        /// from the order total.
        /// </summary>
        [XmlElement(ElementName = "total_paid")]
        public decimal Total { get; set; }
        [XmlElement(ElementName = "total_paid_real")]
        public decimal TotalPaid { get; set; }
        [XmlElement(ElementName = "total_shipping")]
        public decimal TotalShipping { get; set; }
        [XmlElement(ElementName = "reference")]
        public string Reference { get; set; }
        [XmlElement(ElementName = "id_customer")]
        public long CustomerId { get; set; }
        /// <summary>
        /// Delivery and invoice address ids can point to the same address or to different ones.
        /// </summary>
        [XmlElement(ElementName = "id_address_delivery")]
        public long AddressDeliveryId { get; set; }
        [XmlElement(ElementName = "id_address_invoice")]
        public long AddressInvoiceId { get; set; }

        /// <summary>
        /// Not part of the order XML; set from a separate order_details query, so it is null until
        /// loaded.
        /// </summary>
        [XmlIgnore]
        public OrderDetail[] Lines { get; set; }
        [XmlIgnore]
        public Customer Customer { get; set; }
        [XmlIgnore]
        public Address DeliveryAddress { get; set; }
        [XmlIgnore]
        public Address InvoiceAddress { get; set; }
        /// <summary>
        /// Resolved from CurrentState; stays null until assigned.
        /// </summary>
        [XmlIgnore]
        public OrderState OrderState { get; set; }

        //Propriedades auxiliares

        /// <summary>
        /// ID do documento gerado na plataforma primavera
        /// </summary>
        public int DocId { get; set; }

        /// <summary>
        /// Número do documento sequêncial na Empresa / Serie
        /// </summary>
        public int DocDeviceId { get; set; }

        /// <summary>
        /// Terá o valor de True se o ID do documento for maior que zero.
        /// </summary>
        public bool Billed => DocId > 0;

        /// <summary>
        /// Designação do documento gerado na plataforma primavera
        /// </summary>
        public string BillingDocument { get; set; }

        /// <summary>
        /// Preenchido como Verdadeiro se o Stock foi atualizado para a encomenda
        /// </summary>
        public bool StockUpdated { get; set; }   
    }
}
