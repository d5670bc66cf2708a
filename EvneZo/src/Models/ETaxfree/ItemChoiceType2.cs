namespace EvneZo.Models.ETaxfree {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":ATCUD")]
        ATCUD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":InvoiceNo")]
        InvoiceNo,
    }
}
