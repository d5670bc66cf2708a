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
    public partial class InvoiceLineType
    {
    
        private string productClassField;
    
        private string productDescriptionField;
    
        private decimal quantityField;
    
        private decimal taxBaseTotalField;
    
        private string[] serialNumbersListField;
    
        public string ProductClass
        {
            get
            {
                return this.productClassField;
            }
            set
            {
                this.productClassField = value;
            }
        }
    
        public string ProductDescription
        {
            get
            {
                return this.productDescriptionField;
            }
            set
            {
                this.productDescriptionField = value;
            }
        }
    
        public decimal Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }
    
        public decimal TaxBaseTotal
        {
            get
            {
                return this.taxBaseTotalField;
            }
            set
            {
                this.taxBaseTotalField = value;
            }
        }
    
        [XmlArrayItem("SerialNumber", IsNullable=false)]
        public string[] SerialNumbersList
        {
            get
            {
                return this.serialNumbersListField;
            }
            set
            {
                this.serialNumbersListField = value;
            }
        }
    }
}
