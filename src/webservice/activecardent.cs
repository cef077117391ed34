namespace VeldaRia.webservice {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class activecardent {
        private string lblerrField;
        public string lblerr {
            get {
                return this.lblerrField;
            }
            set {
                this.lblerrField = value;
            }
        }
    }
}
