using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;

namespace EvneZo.Models.ETaxfree
{
    [Serializable()]
    [GeneratedCode("xsd", "4.7.3081.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    [XmlRoot("InvoiceRefundQueryByRefundCompanyRequest", Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsNullable=false)]
    public partial class InvoiceRefundQueryByRefundCompanyRequestType
    {
    
        private string requesterTaxIDField;
    
        private string taxFreeCommCodeField;
    
        [XmlElement(Form=XmlSchemaForm.Unqualified, DataType="integer")]
        public string RequesterTaxID
        {
            get
            {
                return this.requesterTaxIDField;
            }
            set
            {
                this.requesterTaxIDField = value;
            }
        }
    
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TaxFreeCommCode
        {
            get
            {
                return this.taxFreeCommCodeField;
            }
            set
            {
                this.taxFreeCommCodeField = value;
            }
        }
    }
}
