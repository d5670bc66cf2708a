namespace EvneZo.Models.ETaxfree {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
    public enum RefundTypeRefundCompanyAutorization {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Declaro que autorizo a Autoridade Tributária e Aduaneira a disponibilizar ao Inter" +
            "mediário Financeiro identificado na presente comunicação, o montante exato a re" +
            "stituir ao Viajante")]
        DeclaroqueautorizoaAutoridadeTributáriaeAduaneiraadisponibilizaraoIntermediárioFinanceiroidentificadonapresentecomunicaçãoomontanteexatoarestituiraoViajante,
    }
}
