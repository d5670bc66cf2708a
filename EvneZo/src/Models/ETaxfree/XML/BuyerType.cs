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
    public partial class BuyerType
    {
    
        private string nameField;
    
        private IdentityDocType identityDocField;
    
        private string residenceCountryCodeField;
    
        private string taxRegistrationNumberField;
    
        private System.DateTime birthDateField;
    
        private bool birthDateFieldSpecified;
    
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    
        public IdentityDocType IdentityDoc
        {
            get
            {
                return this.identityDocField;
            }
            set
            {
                this.identityDocField = value;
            }
        }
    
        public string ResidenceCountryCode
        {
            get
            {
                return this.residenceCountryCodeField;
            }
            set
            {
                this.residenceCountryCodeField = value;
            }
        }
    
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
    
        [XmlElement(DataType="date")]
        public System.DateTime BirthDate
        {
            get
            {
                return this.birthDateField;
            }
            set
            {
                this.birthDateField = value;
            }
        }
    
        [XmlIgnore()]
        public bool BirthDateSpecified
        {
            get
            {
                return this.birthDateFieldSpecified;
            }
            set
            {
                this.birthDateFieldSpecified = value;
            }
        }
    }
}
