namespace EvneZo.Models.Saft {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        createdDate,
        
        /// <remarks/>
        errors,
        
        /// <remarks/>
        idFicheiro,
        
        /// <remarks/>
        nomeFicheiro,
        
        /// <remarks/>
        totalCreditos,
        
        /// <remarks/>
        totalDebitos,
        
        /// <remarks/>
        totalFaturas,
        
        /// <remarks/>
        warning,
    }
}
