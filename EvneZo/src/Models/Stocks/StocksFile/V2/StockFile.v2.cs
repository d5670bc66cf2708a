namespace EvneZo.Models.Stocks.StocksFile.V2 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:StockFile:PT_2_01")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:StockFile:PT_2_01", IsNullable=false)]
    public class StockFile {
        
        private StockHeader stockHeaderField;
        
        private Stock[] stockField;

        public StockHeader StockHeader {
            get {
                return this.stockHeaderField;
            }
            set {
                this.stockHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Stock")]
        public Stock[] Stock {
            get {
                return this.stockField;
            }
            set {
                this.stockField = value;
            }
        }
    }
}
