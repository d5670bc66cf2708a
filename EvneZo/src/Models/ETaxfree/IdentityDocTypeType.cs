namespace EvneZo.Models.ETaxfree {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum IdentityDocTypeType {
        
        /// <remarks/>
        PASSAPORTE,
        
        /// <remarks/>
        OUTRO,
    }
}
