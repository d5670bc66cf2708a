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
    public partial class CompanyType
    {
    
        private string taxRegistrationNumberField;
    
        private string businessNameField;
    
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
    
        public string BusinessName
        {
            get
            {
                return this.businessNameField;
            }
            set
            {
                this.businessNameField = value;
            }
        }
    }
}
