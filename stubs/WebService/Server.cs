// Stand-in for the maker's web service, which cannot be had. It answers the SOAP 1.1
// document/literal calls that the program's proxy (localhost.Service) makes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Welvevio.DataRecall.WebService
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that answers GetLastVersion with the version it was given,
    /// refuses every Register, and keeps one uploaded document per user name in memory.
    /// Requests are answered one at a time on a background thread.
    /// </summary>
    public class Server
    {
        #region Fields

        private const string ServiceNamespace = "http://tempuri.org/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _version;
        private readonly Dictionary<string, string> _documents = new Dictionary<string, string>();

        #endregion

        #region Constructor

        /// <summary>
        /// Prepares a server for the port; it answers GetLastVersion with the version given.
        /// </summary>
        public Server(int port, string version)
        {
            _version = version;
            // Both host names, because HttpListener matches the request's Host header.
            _listener.Prefixes.Add(String.Format("http://127.0.0.1:{0}/", port));
            _listener.Prefixes.Add(String.Format("http://localhost:{0}/", port));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts listening and answering.
        /// </summary>
        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Stops listening; calls made afterwards fail to connect.
        /// </summary>
        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed.
                    return;
                }

                try
                {
                    Answer(context, 200, Call(context));
                }
                catch (Exception ex)
                {
                    Answer(context, 500, Fault(ex.Message));
                }
            }
        }

        /// <summary>
        /// Runs the call named by the first element of the request's SOAP body and returns the
        /// response element: METHODResponse, holding METHODResult when the method returns a value.
        /// </summary>
        private XmlDocument Call(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
            if (call == null || call.NamespaceURI != ServiceNamespace)
                throw new InvalidOperationException("No call in the request");

            string result;
            switch (call.LocalName)
            {
                case "GetLastVersion":
                    result = _version;
                    break;
                case "Register":
                    result = "false";
                    break;
                case "UploadDocument":
                    _documents[Argument(call, "userName")] = Argument(call, "content");
                    result = null;
                    break;
                case "DownloadDocument":
                    if (!_documents.TryGetValue(Argument(call, "userName"), out result))
                        result = "";
                    break;
                default:
                    throw new InvalidOperationException("Unknown method " + call.LocalName);
            }

            XmlDocument response = Envelope();
            XmlElement element = response.CreateElement(call.LocalName + "Response", ServiceNamespace);
            if (result != null)
                element.AppendChild(response.CreateElement(call.LocalName + "Result", ServiceNamespace)).InnerText = result;
            response.DocumentElement.FirstChild.AppendChild(element);
            return response;
        }

        /// <summary>
        /// The text of the named parameter; empty when the proxy left it out (a null string).
        /// </summary>
        private static string Argument(XmlElement call, string name)
        {
            XmlElement element = call[name, ServiceNamespace];
            return element == null ? "" : element.InnerText;
        }

        private static XmlDocument Envelope()
        {
            XmlDocument document = new XmlDocument();
            XmlElement envelope = document.CreateElement("soap", "Envelope", SoapNamespace);
            envelope.AppendChild(document.CreateElement("soap", "Body", SoapNamespace));
            document.AppendChild(envelope);
            return document;
        }

        private static XmlDocument Fault(string message)
        {
            XmlDocument document = Envelope();
            XmlElement fault = document.CreateElement("soap", "Fault", SoapNamespace);
            fault.AppendChild(document.CreateElement("faultcode")).InnerText = "soap:Client";
            fault.AppendChild(document.CreateElement("faultstring")).InnerText = message;
            document.DocumentElement.FirstChild.AppendChild(fault);
            return document;
        }

        private static void Answer(HttpListenerContext context, int status, XmlDocument response)
        {
            byte[] body = new UTF8Encoding(false).GetBytes(response.OuterXml);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        #endregion
    }
}
