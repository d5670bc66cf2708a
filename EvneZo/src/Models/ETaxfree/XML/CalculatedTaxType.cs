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
    public partial class CalculatedTaxType
    {
    
        private decimal taxPercentageField;
    
        private decimal taxAmountField;
    
        public decimal TaxPercentage
        {
            get
            {
                return this.taxPercentageField;
            }
            set
            {
                this.taxPercentageField = value;
            }
        }
    
        public decimal TaxAmount
        {
            get
            {
                return this.taxAmountField;
            }
            set
            {
                this.taxAmountField = value;
            }
        }
    }
}
