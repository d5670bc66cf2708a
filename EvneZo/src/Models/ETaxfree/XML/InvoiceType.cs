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
    public partial class InvoiceType
    {
    
        private object itemField;
    
        private string invoiceType1Field;
    
        private System.DateTime invoiceDateField;
    
        private CalculatedTaxType[] calculatedTaxesField;
    
        private InvoiceLineType[] invoiceLinesListField;
    
        [XmlElement("ATCUD", typeof(string))]
        [XmlElement("InvoiceIdentifiers", typeof(InvoiceIdentifiersType))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    
        [XmlElement("InvoiceType")]
        public string InvoiceType1
        {
            get
            {
                return this.invoiceType1Field;
            }
            set
            {
                this.invoiceType1Field = value;
            }
        }
    
        [XmlElement(DataType="date")]
        public System.DateTime InvoiceDate
        {
            get
            {
                return this.invoiceDateField;
            }
            set
            {
                this.invoiceDateField = value;
            }
        }
    
        [XmlArrayItem("CalculatedTax", IsNullable=false)]
        public CalculatedTaxType[] CalculatedTaxes
        {
            get
            {
                return this.calculatedTaxesField;
            }
            set
            {
                this.calculatedTaxesField = value;
            }
        }
    
        [XmlArrayItem("InvoiceLine", IsNullable=false)]
        public InvoiceLineType[] InvoiceLinesList
        {
            get
            {
                return this.invoiceLinesListField;
            }
            set
            {
                this.invoiceLinesListField = value;
            }
        }
    }
}
