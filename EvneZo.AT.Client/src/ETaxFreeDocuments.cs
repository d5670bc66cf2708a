namespace EvneZo.AT.Client {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum InvoiceTypeType {
        
        FT,
        
        NC,
        
        ND,
        
        FS,
        
        FR,
        
        RP,
        
        RE,
        
        CS,
        
        LD,
        
        RA,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum SelfBillingIndicator {
        
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://factemi.at.min_financas.pt/documents")]
    public enum WorkTypeType {
        
        CM,
        
        CC,
        
        FC,
        
        FO,
        
        NE,
        
        OU,
        
        OR,
        
        PF,
        
        RP,
        
        RE,
        
        CS,
        
        LD,
        
        RA,
    }
}
