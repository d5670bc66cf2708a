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
    public partial class RefundType
    {
    
        private RefundTypeTransactionType transactionTypeField;
    
        private bool transactionTypeFieldSpecified;
    
        private decimal refundableAmountField;
    
        private bool refundableAmountFieldSpecified;
    
        private RefundCompanyType refundCompanyField;
    
        public RefundTypeTransactionType TransactionType
        {
            get
            {
                return this.transactionTypeField;
            }
            set
            {
                this.transactionTypeField = value;
            }
        }
    
        [XmlIgnore()]
        public bool TransactionTypeSpecified
        {
            get
            {
                return this.transactionTypeFieldSpecified;
            }
            set
            {
                this.transactionTypeFieldSpecified = value;
            }
        }
    
        public decimal RefundableAmount
        {
            get
            {
                return this.refundableAmountField;
            }
            set
            {
                this.refundableAmountField = value;
            }
        }
    
        [XmlIgnore()]
        public bool RefundableAmountSpecified
        {
            get
            {
                return this.refundableAmountFieldSpecified;
            }
            set
            {
                this.refundableAmountFieldSpecified = value;
            }
        }
    
        public RefundCompanyType RefundCompany
        {
            get
            {
                return this.refundCompanyField;
            }
            set
            {
                this.refundCompanyField = value;
            }
        }
    }
}
