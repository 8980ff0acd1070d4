//------------------------------------------------------------------------------
// Web reference proxy for the program's web service (SOAP 1.1, document/literal).
// Its address is the DataRecall_localhost_Service setting in the program's app.config.
//------------------------------------------------------------------------------

namespace Welvevio.DataRecall.UI.localhost
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Client for the web service: version check, registration and document transfer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Takes its address from the DataRecall_localhost_Service setting.
        /// </summary>
        public Service()
        {
            this.Url = global::Welvevio.DataRecall.UI.Properties.Settings.Default.DataRecall_localhost_Service;
        }

        /// <summary>
        /// The last released version, e.g. "2.0.1".
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLastVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastVersion()
        {
            object[] results = this.Invoke("GetLastVersion", new object[0]);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asks the service to accept the registration key for the user; true when accepted.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Register", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Register(string userName, string key)
        {
            object[] results = this.Invoke("Register", new object[] {
                        userName,
                        key});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Stores the document content for the user, replacing what was stored before.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadDocument", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadDocument(string userName, string content)
        {
            this.Invoke("UploadDocument", new object[] {
                        userName,
                        content});
        }

        /// <summary>
        /// The document content stored for the user; empty when there is none.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadDocument", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DownloadDocument(string userName)
        {
            object[] results = this.Invoke("DownloadDocument", new object[] {
                        userName});
            return ((string)(results[0]));
        }
    }
}
