using System;
using EvneZo.AT.Client; // ReturnInfoType, TaxFreeCommType, RefundQueryResultsType, IdentityDocType of the same TaxFreeService schema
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
    [XmlRoot("InvoiceRefundQueryByRefundCompanyResponse", Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsNullable=false)]
    public partial class InvoiceRefundQueryByRefundCompanyResponseType
    {
    
        private ReturnInfoType returnInfoField;
    
        private InvoiceRefundQueryResultType[] invoiceListField;
    
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public ReturnInfoType ReturnInfo
        {
            get
            {
                return this.returnInfoField;
            }
            set
            {
                this.returnInfoField = value;
            }
        }
    
        [XmlArray(Form=XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Invoice", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
        public InvoiceRefundQueryResultType[] InvoiceList
        {
            get
            {
                return this.invoiceListField;
            }
            set
            {
                this.invoiceListField = value;
            }
        }
    }
}
