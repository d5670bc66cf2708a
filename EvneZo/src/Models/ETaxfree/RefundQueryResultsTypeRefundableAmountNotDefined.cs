namespace EvneZo.Models.ETaxfree {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum RefundQueryResultsTypeRefundableAmountNotDefined {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Montante Exato a Restituir Não Definido")]
        MontanteExatoaRestituirNãoDefinido,
    }
}
