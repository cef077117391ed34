namespace VeldaRia.webservice {

    /// <summary>
    /// The club's web service (SOAP 1.1, http://tempuri.org/). Its address is the setting
    /// VELDARIA_WEBSERVICE_URL.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "WebServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class WebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public WebService() {
            this.Url = System.Environment.GetEnvironmentVariable("VELDARIA_WEBSERVICE_URL") ?? "http://localhost/WebService.asmx";
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/update", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public updateinfo update(string ver) {
            object[] results = this.Invoke("update", new object[] {
                        ver});
            return ((updateinfo)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getmerchantdetail", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public merchanfinfo getmerchantdetail(string user, string pass) {
            object[] results = this.Invoke("getmerchantdetail", new object[] {
                        user,
                        pass});
            return ((merchanfinfo)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/showcarddetail", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public carddetailinfo showcarddetail(string merchantid, string cardnum, string fc) {
            object[] results = this.Invoke("showcarddetail", new object[] {
                        merchantid,
                        cardnum,
                        fc});
            return ((carddetailinfo)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/buy", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public buyresult buy(string amount, string cardnum, string paid, string cardactived, string point, string rial, string merchantid, string customername, string merchantname, string mobile, string remainedcredit, string fc) {
            object[] results = this.Invoke("buy", new object[] {
                        amount,
                        cardnum,
                        paid,
                        cardactived,
                        point,
                        rial,
                        merchantid,
                        customername,
                        merchantname,
                        mobile,
                        remainedcredit,
                        fc});
            return ((buyresult)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/buyfromcredit", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public buyresult buyfromcredit(string amount, string cardnum, string paid, string cardactived, string point, string rial, string merchantid, string customername, string merchantname, string mobile, string remainedcredit, string totalcredit, string usedcredit, string fc) {
            object[] results = this.Invoke("buyfromcredit", new object[] {
                        amount,
                        cardnum,
                        paid,
                        cardactived,
                        point,
                        rial,
                        merchantid,
                        customername,
                        merchantname,
                        mobile,
                        remainedcredit,
                        totalcredit,
                        usedcredit,
                        fc});
            return ((buyresult)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/kasrbuyfromcredit", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public buyresult kasrbuyfromcredit(string amount, string cardnum, string paid, string cardactived, string point, string rial, string merchantid, string customername, string merchantname, string mobile, string remainedcredit, string totalcredit, string usedcredit, string fc) {
            object[] results = this.Invoke("kasrbuyfromcredit", new object[] {
                        amount,
                        cardnum,
                        paid,
                        cardactived,
                        point,
                        rial,
                        merchantid,
                        customername,
                        merchantname,
                        mobile,
                        remainedcredit,
                        totalcredit,
                        usedcredit,
                        fc});
            return ((buyresult)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/activecard", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public activecardent activecard(string customerid, string cardnum, string firstname, string mobile, string fc) {
            object[] results = this.Invoke("activecard", new object[] {
                        customerid,
                        cardnum,
                        firstname,
                        mobile,
                        fc});
            return ((activecardent)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getlatestcus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public lastuseradded getlatestcus(string merchantid, string fc) {
            object[] results = this.Invoke("getlatestcus", new object[] {
                        merchantid,
                        fc});
            return ((lastuseradded)(results[0]));
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/addcuswithrepresenter", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public addcusresult addcuswithrepresenter(string firstname, string lastname, string username, string password, string retypepassword, string nationalcode, string postaladdress, string tel, string mobile, string merchantid, string representer, string fc) {
            object[] results = this.Invoke("addcuswithrepresenter", new object[] {
                        firstname,
                        lastname,
                        username,
                        password,
                        retypepassword,
                        nationalcode,
                        postaladdress,
                        tel,
                        mobile,
                        merchantid,
                        representer,
                        fc});
            return ((addcusresult)(results[0]));
        }
    }
}
