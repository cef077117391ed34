namespace VeldaRia.webservice {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class merchanfinfo {
        private string lblerrField;
        private string lblMerchantidField;
        private string lblMerchantNameField;
        private string lblPointField;
        private string lblRialField;
        private string fcField;
        private string lblBedehiField;
        public string lblerr {
            get {
                return this.lblerrField;
            }
            set {
                this.lblerrField = value;
            }
        }
        public string lblMerchantid {
            get {
                return this.lblMerchantidField;
            }
            set {
                this.lblMerchantidField = value;
            }
        }
        public string lblMerchantName {
            get {
                return this.lblMerchantNameField;
            }
            set {
                this.lblMerchantNameField = value;
            }
        }
        public string lblPoint {
            get {
                return this.lblPointField;
            }
            set {
                this.lblPointField = value;
            }
        }
        public string lblRial {
            get {
                return this.lblRialField;
            }
            set {
                this.lblRialField = value;
            }
        }
        public string fc {
            get {
                return this.fcField;
            }
            set {
                this.fcField = value;
            }
        }
        public string lblBedehi {
            get {
                return this.lblBedehiField;
            }
            set {
                this.lblBedehiField = value;
            }
        }
    }
}
