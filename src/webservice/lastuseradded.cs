namespace VeldaRia.webservice {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class lastuseradded {
        private string farsiDateEnteredField;
        private string firstNameField;
        private string idField;
        private string lastNameField;
        private string userNameField;
        private string lblerrField;
        private string mobileField;
        private string totalCreditField;
        private string totalPaidField;
        private string totalPointsField;
        public string FarsiDateEntered {
            get {
                return this.farsiDateEnteredField;
            }
            set {
                this.farsiDateEnteredField = value;
            }
        }
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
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
        public string Mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
            }
        }
        public string TotalCredit {
            get {
                return this.totalCreditField;
            }
            set {
                this.totalCreditField = value;
            }
        }
        public string TotalPaid {
            get {
                return this.totalPaidField;
            }
            set {
                this.totalPaidField = value;
            }
        }
        public string TotalPoints {
            get {
                return this.totalPointsField;
            }
            set {
                this.totalPointsField = value;
            }
        }
    }
}
