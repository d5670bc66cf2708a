using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace EvneZo.Models.ETaxfree.XML
{
    [Serializable()]
    [GeneratedCode("xsd", "4.7.3081.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeFileUpload")]
    [XmlRoot("TaxFreeFileUpload", Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeFileUpload", IsNullable=false)]
    public partial class TaxFreeFileUploadType
    {
    
        private CompanyType sellerField;
    
        private BuyerType buyerField;
    
        private RefundType refundField;
    
        private InvoiceType invoiceField;
    
        private string identifierField;
    
        public CompanyType Seller
        {
            get
            {
                return this.sellerField;
            }
            set
            {
                this.sellerField = value;
            }
        }
    
        public BuyerType Buyer
        {
            get
            {
                return this.buyerField;
            }
            set
            {
                this.buyerField = value;
            }
        }
    
        public RefundType Refund
        {
            get
            {
                return this.refundField;
            }
            set
            {
                this.refundField = value;
            }
        }
    
        public InvoiceType Invoice
        {
            get
            {
                return this.invoiceField;
            }
            set
            {
                this.invoiceField = value;
            }
        }
    
        public string Identifier
        {
            get
            {
                return this.identifierField;
            }
            set
            {
                this.identifierField = value;
            }
        }
    }
}
