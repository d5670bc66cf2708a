namespace EvneZo.Models.ETaxfree {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum InvoiceStatusType {
        
        /// <remarks/>
        COMUNICACAO_REGISTADA,
        
        /// <remarks/>
        COMUNICACAO_ANULADA,
        
        /// <remarks/>
        COMUNICACAO_SELECIONADA_PARA_CONTROLO,
        
        /// <remarks/>
        FATURA_CERTIFICADA,
        
        /// <remarks/>
        FATURA_DECIDIDA,
        
        /// <remarks/>
        FATURA_INVALIDADA,
        
        /// <remarks/>
        EXPIRADO_PRAZO_PARA_CERTIFICACAO_DA_FATURA,
    }
}
