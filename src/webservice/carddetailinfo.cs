namespace VeldaRia.webservice {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class carddetailinfo {
        private string lblCardactivedField;
        private string lblCardcreditField;
        private string lblCardfnameField;
        private string lblcardlnameField;
        private string lblCountField;
        private string lblCustomeridField;
        private string lblerrField;
        private string lblmobField;
        private string lblRemainedCreditField;
        private string lblTotalcreditfromusField;
        private string lblTotalpaidtousField;
        private string lblTotalpointfromusField;
        private string lblUsedCreditField;
        private string lblsecpassField;
        public string lblCardactived {
            get {
                return this.lblCardactivedField;
            }
            set {
                this.lblCardactivedField = value;
            }
        }
        public string lblCardcredit {
            get {
                return this.lblCardcreditField;
            }
            set {
                this.lblCardcreditField = value;
            }
        }
        public string lblCardfname {
            get {
                return this.lblCardfnameField;
            }
            set {
                this.lblCardfnameField = value;
            }
        }
        public string lblcardlname {
            get {
                return this.lblcardlnameField;
            }
            set {
                this.lblcardlnameField = value;
            }
        }
        public string lblCount {
            get {
                return this.lblCountField;
            }
            set {
                this.lblCountField = value;
            }
        }
        public string lblCustomerid {
            get {
                return this.lblCustomeridField;
            }
            set {
                this.lblCustomeridField = value;
            }
        }
        public string lblerr {
            get {
                return this.lblerrField;
            }
            set {
                this.lblerrField = value;
            }
        }
        public string lblmob {
            get {
                return this.lblmobField;
            }
            set {
                this.lblmobField = value;
            }
        }
        public string lblRemainedCredit {
            get {
                return this.lblRemainedCreditField;
            }
            set {
                this.lblRemainedCreditField = value;
            }
        }
        public string lblTotalcreditfromus {
            get {
                return this.lblTotalcreditfromusField;
            }
            set {
                this.lblTotalcreditfromusField = value;
            }
        }
        public string lblTotalpaidtous {
            get {
                return this.lblTotalpaidtousField;
            }
            set {
                this.lblTotalpaidtousField = value;
            }
        }
        public string lblTotalpointfromus {
            get {
                return this.lblTotalpointfromusField;
            }
            set {
                this.lblTotalpointfromusField = value;
            }
        }
        public string lblUsedCredit {
            get {
                return this.lblUsedCreditField;
            }
            set {
                this.lblUsedCreditField = value;
            }
        }
        public string lblsecpass {
            get {
                return this.lblsecpassField;
            }
            set {
                this.lblsecpassField = value;
            }
        }
    }
}
