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
    public partial class InvoiceIdentifiersType
    {
    
        private string invoiceNoField;
    
        private string hashTerminationField;
    
        public string InvoiceNo
        {
            get
            {
                return this.invoiceNoField;
            }
            set
            {
                this.invoiceNoField = value;
            }
        }
    
        public string HashTermination
        {
            get
            {
                return this.hashTerminationField;
            }
            set
            {
                this.hashTerminationField = value;
            }
        }
    }
}
