namespace VeldaRia.webservice {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class updateinfo {
        private string appversionField;
        private string appnameField;
        private string appaddressField;
        public string appversion {
            get {
                return this.appversionField;
            }
            set {
                this.appversionField = value;
            }
        }
        public string appname {
            get {
                return this.appnameField;
            }
            set {
                this.appnameField = value;
            }
        }
        public string appaddress {
            get {
                return this.appaddressField;
            }
            set {
                this.appaddressField = value;
            }
        }
    }
}
