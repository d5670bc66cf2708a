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
    public partial class RefundCompanyType
    {
    
        private string taxRegistrationNumberField;
    
        private RefundCompanyTypeRefundCompanyAutorization refundCompanyAutorizationField;
    
        private bool refundCompanyAutorizationFieldSpecified;
    
        [XmlElement(DataType="integer")]
        public string TaxRegistrationNumber
        {
            get
            {
                return this.taxRegistrationNumberField;
            }
            set
            {
                this.taxRegistrationNumberField = value;
            }
        }
    
        public RefundCompanyTypeRefundCompanyAutorization RefundCompanyAutorization
        {
            get
            {
                return this.refundCompanyAutorizationField;
            }
            set
            {
                this.refundCompanyAutorizationField = value;
            }
        }
    
        [XmlIgnore()]
        public bool RefundCompanyAutorizationSpecified
        {
            get
            {
                return this.refundCompanyAutorizationFieldSpecified;
            }
            set
            {
                this.refundCompanyAutorizationFieldSpecified = value;
            }
        }
    }
}
